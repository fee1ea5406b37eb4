/*
 * Requests a list of VOOyun entries and display settings from a server. It then shows a header
 * button for the first entry, or a fallback message button when the request fails or the list is
 * empty. Results are kept in static fields, so a later instance skips the request once cektim is
 * set and reuses them. The first entry's banner opens on request or automatically. Automatic
 * opening depends on a saved timestamp and show count, which are updated each time the banner
 * opens. Icons and banners download on first use and are then cached on the VOOyun.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Prime31;
using UnityEngine;
using UnityEngine.Networking;

[Serializable]
public class VOOyun {
	public string baslik;
	public string market_url;
	public string banner_url;
	public string icon_url;
	public Texture2D banner_img;
	public Texture2D icon;
}

public class Oyunlarimiz : MonoBehaviour {

	[SerializeField]
	OyunlarimizHeaderButon oyunlarimizButonUI;
	[SerializeField]
	OyunlarimizListe oyunlarimizBannerUI;
	[SerializeField]
	GameObject mesajButon;

	public static Oyunlarimiz Instance;
	/// <summary>
	/// Set once the first request finishes, even when it failed; later Start calls then choose
	/// between the header and message buttons without asking the server.
	/// </summary>
	public static bool cektim = false;

	/// <summary>
	/// Server values overwrite these static defaults for every later instance.
	/// </summary>
	private static int interval = 120;	//2 dakika
	private static bool otomatik_goster = false;
	private static int max_gosterim = 3;
	private static List<VOOyun> oyunListesi = new List<VOOyun>();
	private static int gosterim_sayisi = 0;

	private const string listeyiGosterFunc = "ListeyiGoster";

	void Awake() {
		Instance = this;
	}

	/// <summary>
	/// True when either saved key is missing. Otherwise both conditions must hold: interval has
	/// passed since the saved timestamp, and the saved count is below max_gosterim. For example,
	/// with max_gosterim 3, a stored count of 3 blocks it.
	/// </summary>
	bool gosterebilirMİ {
		get {
			if (!ES2.Exists("oyunlarimiz") || !ES2.Exists("oyunGosterim")) return true;
			return Custom.IsPassTime( ES2.Load<long>("oyunlarimiz") , interval ) && gosterimSayisiTamam;
		}
	}

	bool gosterimSayisiTamam {
		get {
			return !ES2.Exists("oyunGosterim") || ES2.Load<int>("oyunGosterim") < max_gosterim;
		}
	}

	/// <summary>
	/// The timestamp is saved on every banner open, but the count only grows while otomatik_goster
	/// is on; a stored 1 becomes 2.
	/// </summary>
	void Gosterdim() {
		ES2.Save<long>(Custom.UtcTimestampNow(), "oyunlarimiz");
		if (otomatik_goster) {
			gosterim_sayisi = (ES2.Exists("oyunGosterim") ? ES2.Load<int>("oyunGosterim") : 0) + 1;
			ES2.Save<int>(gosterim_sayisi, "oyunGosterim");
		}
	}

	void Start() {
		oyunlarimizButonUI.gameObject.SetActive(false);
		oyunlarimizBannerUI.gameObject.SetActive(false);

		if (cektim) {
			// Once the show count is used up, the message button appears even when entries exist.
			if (oyunListesi.Count != 0 && gosterimSayisiTamam) {//daha once icin veri cekildi ve gosterilebilecek reklam var
				OyunButonGoster();
			} else {
				MesajButonuGoster();
			}
		} else {
			StartCoroutine("OyunlariCek");
		}
	}

	void MesajButonuGoster() {
		oyunlarimizButonUI.gameObject.SetActive(false);
		mesajButon.SetActive(true);
	}

	void MesajButonuGizle() {
		mesajButon.SetActive(false);
	}

	IEnumerator OyunlariCek() {
		// The loop body runs once. It waits 2 seconds, posts v and bundle as data along with a
		// token built from the server signature, and then leaves after handling the reply.
		while (enabled) {
			yield return new WaitForSeconds(2f);
			ServerForm _form = new ServerForm();
			_form.AddField("v", GameManager.Instance.appVersion);
			_form.AddField("bundle", GameManager.Instance.bundle);

			WWWForm _wwwForm = new WWWForm();
			_wwwForm.AddField("data", _form.GetForm());
			_wwwForm.AddField("token", _form.GetToken(GameManager.Instance.serverSignature));

			UnityWebRequest _www = UnityWebRequest.Post("http://games.example/Ads/oyunlarimiz.php", _wwwForm);
			yield return _www.Send();
			Oyunlarimiz.cektim = true;
			if (GameManager.Instance.CheckWWError(_www, Custom.DebugType.ServerSync, false, false)) {
				_www.Dispose();
				MesajButonuGoster();
				StopCoroutine(OyunlariCek());
				yield break;
			}
			ServerResponse response = GameManager.Instance.GetServerResponseObj(_www.downloadHandler.text);
			_www.Dispose();
			if (response == null) {
				MesajButonuGoster();
				Custom.DebugLog("OYUNLARiMiZ: SUNUCUDAN CEVAP GELMEDi", Custom.DebugType.None);
				StopCoroutine(OyunlariCek());
				yield break;
			}

			// Each key is optional, and a missing one keeps its previous static value;
			// otomatik_goster is cast directly, so the reply must carry a real bool there.
			Dictionary<string, object> _data = response.data;
			{
				object _tempValue;
				if (_data.TryGetValue("oyunlar", out _tempValue)) {
					oyunListesi = Json.decodeObject<List<VOOyun>>(_tempValue);
				}
			}
			{
				object _tempValue;
				if (_data.TryGetValue("interval", out _tempValue)) {
					interval = Custom.ToInt32(_tempValue);
				}
			}
			{
				object _tempValue;
				if (_data.TryGetValue("max_gosterim", out _tempValue)) {
					max_gosterim = Custom.ToInt32(_tempValue);
				}
			}
			{
				object _tempValue;
				if (_data.TryGetValue("otomatik_goster", out _tempValue)) {
					otomatik_goster = (bool)_tempValue;
				}
			}

			if (oyunListesi.Count > 0) {
				OyunButonGoster(); 
			} else {
				MesajButonuGoster();
			}
			yield return null;
			break;
		}
	}

	void OyunButonGoster() {
		// Only the first entry is ever shown.
		VOOyun oyun = oyunListesi[0];

		if (oyun.icon != null) {
			OyunButonAc (oyun);
		} else {
			StartCoroutine(OyunIconYukle (oyun));
		}
	}

	IEnumerator OyunIconYukle (VOOyun oyun) {
		oyun.icon_url = Custom.UrlDecode(oyun.icon_url);
		WWW _www = new WWW(oyun.icon_url);
		yield return _www;
		if (!string.IsNullOrEmpty(_www.error)) yield break;
		// LoadImageIntoTexture resizes the 4x4 texture to the downloaded image; a failed download
		// leaves icon null, so the next OyunButonGoster tries again.
		oyun.icon = new Texture2D(4, 4, TextureFormat.ETC_RGB4, false);
		_www.LoadImageIntoTexture(oyun.icon);
		if (oyun.icon != null) {
			OyunButonAc (oyun);
		}
	}

	void OyunButonAc (VOOyun oyun) {
		oyunlarimizButonUI.Ayarla (oyun);
		oyunlarimizButonUI.gameObject.SetActive(true);
		MesajButonuGizle();
	}

	public IEnumerator OyunBannerYukle(VOOyun oyun, bool hemen_goster = true) {
		oyun.banner_url = Custom.UrlDecode(oyun.banner_url);
		WWW _www = new WWW(oyun.banner_url);
		yield return _www;
		if (!string.IsNullOrEmpty(_www.error)) yield break;
		oyun.banner_img = new Texture2D(4, 4, TextureFormat.ETC_RGB4, false);
		_www.LoadImageIntoTexture(oyun.banner_img);
		if (oyun.banner_img != null) {
			OyunBannerAc (oyun);
		}
	}

	void OyunBannerAc(VOOyun oyun) {
		// Cancels a pending delayed ListeyiGoster. The banner opens only while the header button
		// is active in the hierarchy, and each open is recorded through Gosterdim.
		CancelInvoke(listeyiGosterFunc);
		if (!oyunlarimizButonUI.gameObject.activeInHierarchy) return;
		oyunlarimizBannerUI.Ayarla (oyun);
		oyunlarimizBannerUI.gameObject.SetActive(true);
		Gosterdim();
	}

	public void ListeyiGoster() {
		if (oyunListesi.Count == 0) return;
		VOOyun oyun = oyunListesi[0];
		
		if (oyun.banner_img != null) {
			OyunBannerAc (oyun);
		} else {
			StartCoroutine(OyunBannerYukle (oyun));
		}
	}

	public void OtomatikGoster () {
		CancelInvoke(listeyiGosterFunc);
		if (otomatik_goster && gosterebilirMİ) {
			// Invoke finds ListeyiGoster by the string in listeyiGosterFunc, so renaming the
			// method breaks the delayed call.
			Invoke(listeyiGosterFunc, 0.3f);
			ListeyiGoster();
		}
	}

	public void ListeAcildi() {
		// The banner is hidden whenever the header button is not active in the hierarchy.
		if (!oyunlarimizButonUI.gameObject.activeInHierarchy) {
			oyunlarimizBannerUI.gameObject.SetActive(false);		
		}
	}

	public void Disable() {
		// StopCoroutine with a name matches the string-started fetch in Start; turning enabled off
		// also ends the while (enabled) loop.
		StopCoroutine("OyunlariCek");
		enabled = false;
	}
}
