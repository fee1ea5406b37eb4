/*
 * Fetches the store's products, free offers and game offers from the server, one request at a
 * time. GetProducts sets urunCekiyorum and starts UrunleriCek, which posts the app version and
 * bundle with a token from serverSignature; on a valid response each list present in it replaces
 * the held one. Game offers saved by RemoveNewGameAd are dropped, and each remaining offer loads
 * its image.
 */
using System.Collections;
using System.Collections.Generic;
using Prime31;
using UnityEngine;
using UnityEngine.Networking;

public class StoreManager : MonoBehaviour
{
	public static StoreManager Instance;

	public bool urunCekiyorum;
	public List<MarketUrun> products = new List<MarketUrun>();
	public List<MarketBedava> freeProducts = new List<MarketBedava>();
	public List<YeniOyun> newGames = new List<YeniOyun>();

	void Awake()
	{
		Instance = this;
	}

	public void GetProducts()
	{
		// A call while a request is running is ignored.
		if (urunCekiyorum)
		{
			return;
		}
		urunCekiyorum = true;
		StartCoroutine(UrunleriCek());
	}

	IEnumerator UrunleriCek()
	{
		ServerForm _form = new ServerForm();
		_form.AddField("v", GameManager.Instance.appVersion);
		_form.AddField("bundle", GameManager.Instance.bundle);

		WWWForm _wwwForm = new WWWForm();
		_wwwForm.AddField("data", _form.GetForm());
		_wwwForm.AddField("token", _form.GetToken(GameManager.Instance.serverSignature));

		UnityWebRequest _www = UnityWebRequest.Post(Links.get_market_products, _wwwForm);
		yield return _www.Send();
		// StoreUIManager shows the connection error itself when no product came.
		if (!GameManager.Instance.CheckWWError(_www, Custom.DebugType.GetIAPProducts, false))
		{
			ServerResponse response = GameManager.Instance.GetServerResponseObj(_www.downloadHandler.text);
			if (response != null && GameManager.Instance.CheckServerHandshake(ref response, Custom.DebugType.GetIAPProducts))
			{
				object _tempValue;
				// A key missing from the response keeps the previous list.
				if (response.data.TryGetValue("urunler", out _tempValue))
				{
					products = Json.decodeObject<List<MarketUrun>>(_tempValue);
				}
				if (response.data.TryGetValue("bedavalar", out _tempValue))
				{
					freeProducts = Json.decodeObject<List<MarketBedava>>(_tempValue);
				}
				if (response.data.TryGetValue("yeni_oyunlar", out _tempValue))
				{
					List<string> kaldirilanlar = Kaldirilanlar();
					newGames = Json.decodeObject<List<YeniOyun>>(_tempValue);
					newGames.RemoveAll(oyun => kaldirilanlar.Contains(oyun.isim));
					foreach (YeniOyun oyun in newGames)
					{
						StartCoroutine(ResimYukle(oyun));
					}
				}
			}
		}
		// Reached on success and failure alike, so the next GetProducts can run.
		urunCekiyorum = false;
	}

	// The card's image, loaded as Oyunlarimiz loads its icon and banner.
	IEnumerator ResimYukle(YeniOyun oyun)
	{
		oyun.resimYolu = Custom.UrlDecode(oyun.resimYolu);
		WWW _www = new WWW(oyun.resimYolu);
		yield return _www;
		// LoadImageIntoTexture resizes the small texture to the downloaded image.
		oyun.banner = new Texture2D(4, 4, TextureFormat.ETC_RGB4, false);
		_www.LoadImageIntoTexture(oyun.banner);
	}

	// A removed offer stays removed, so its coins are paid only once.
	public void RemoveNewGameAd(YeniOyun game)
	{
		// Removed from the held list, and its isim added to the saved ones under Db.games.
		newGames.Remove(game);
		List<string> kaldirilanlar = Kaldirilanlar();
		kaldirilanlar.Add(game.isim);
		ES2.Save(kaldirilanlar, Db.games);
	}

	List<string> Kaldirilanlar()
	{
		// No saved key gives an empty list.
		return ES2.Exists(Db.games) ? ES2.LoadList<string>(Db.games) : new List<string>();
	}
}
