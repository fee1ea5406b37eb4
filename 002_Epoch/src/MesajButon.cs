/*
 * Shows a badge with the number of pending messages and pops them up one per click. On enable it
 * loads the saved ids of shown messages, asks the server for messages once per session, and adds
 * at most one local prompt (rate or free coins). It then drops the messages whose ids were already
 * shown and updates the badge. The popup buttons call PositiveAction or NegativeAction, which act
 * on the message last clicked and then run that message's own callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Prime31;
using UnityEngine;
using UnityEngine.Networking;

public class MesajButon : MonoBehaviour
{
	[Serializable]
	private class Mesaj
	{
		public string id;

		public string title;

		public string msg;

		public string url;

		public string positiveButtonTitle;

		public string negativeButtonTitle;

		public int odul;

		public bool hasAction = true;

		public Action positiveAction;

		public Action negativeAction;
	}

	private Action positiveAction;

	private Action negativeAction;

	[SerializeField]
	private List<Mesaj> mesajlar = new List<Mesaj>();

	/// <summary>
	/// Static, so it persists across enables. It is cleared only after a successful handshake, so
	/// later enables in the session skip the request. Because OnEnable empties the list, those
	/// later enables can show only a local prompt.
	/// </summary>
	private static bool sunucuyaBakalimMi = true;

	private List<string> gorulduMesajlar = new List<string>();

	[SerializeField]
	private GameObject mesajSayisi;

	[SerializeField]
	private UILabel mesajSayiLabel;

	private Mesaj tiklananMesaj;

	private const string rate_neg_msg = "RateNegativePopup";

	private bool mesajVar => mesajlar.Count != 0;

	/// <summary>
	/// True once totalPlayed reaches 3 and either no "rateus" stamp exists or
	/// Custom.IsPassTime(stamp, 86400) returns true.
	/// </summary>
	private bool askRate => GameManager.Instance.statics.totalPlayed >= 3 && (!ES2.Exists("rateus") || Custom.IsPassTime(ES2.Load<long>("rateus"), 86400));

	/// <summary>
	/// Needs fewer than 2 invites, money under 15000, and either no "bedava" stamp or
	/// Custom.IsPassTime(stamp, 3600) true.
	/// </summary>
	private bool bedavaKazansinMi => GameManager.Instance.invites.Count < 2 && GameManager.Instance.finance.money < 15000 && (!ES2.Exists("bedava") || Custom.IsPassTime(ES2.Load<long>("bedava"), 3600));

	/// <summary>
	/// Posts the ids, version and bundle as data plus a token signed with serverSignature. A
	/// transport error, a null response or a failed handshake leaves the list empty and the flag
	/// set, so the next enable tries again.
	/// </summary>
	private IEnumerator CheckMessages()
	{
		if (sunucuyaBakalimMi)
		{
			ServerForm serverForm = new ServerForm();
			serverForm.AddField("client_id", GameManager.Instance.profile.client_id);
			serverForm.AddField("device_id", GameManager.Instance.profile.device_id);
			serverForm.AddField("v", GameManager.Instance.appVersion);
			serverForm.AddField("bundle", GameManager.Instance.bundle);
			WWWForm form = new WWWForm();
			form.AddField("data", serverForm.GetForm());
			form.AddField("token", serverForm.GetToken(GameManager.Instance.serverSignature));
			UnityWebRequest www = UnityWebRequest.Post("http://driveline.example/Message/server_msg.php", form);
			yield return www.Send();
			if (!GameManager.Instance.CheckWWError(www, Custom.DebugType.ServerSync))
			{
				ServerResponse serverResponse = GameManager.Instance.GetServerResponseObj(www.downloadHandler.text);
				if (serverResponse == null)
				{
					Custom.DebugLog("SUNUCUDAN CEVAP GELMEDi");
				}
				else
				{
					Dictionary<string, object> data = serverResponse.data;
					if (GameManager.Instance.CheckServerHandshake(ref serverResponse, Custom.DebugType.ServerSync))
					{
						object value = null;
						if (data.TryGetValue("msgs", out value))
						{
							mesajlar = Json.decodeObject<List<Mesaj>>(value);
						}
						sunucuyaBakalimMi = false;
					}
				}
			}
			www.Dispose();
		}
		// Local prompts are added before the id filter runs. They carry no id, so the filter never
		// removes them.
		Diger();
		GorulduEle();
		mesajSayisi.SetActive(mesajVar);
		mesajSayiLabel.text = Custom.ToString(mesajlar.Count);
	}

	private void GorulduEle()
	{
		foreach (Mesaj mesaj in new List<Mesaj>(mesajlar))
		{
			if (!string.IsNullOrEmpty(mesaj.id) && gorulduMesajlar.Contains(mesaj.id))
			{
				mesajlar.Remove(mesaj);
			}
		}
	}

	private void Diger()
	{
		if (askRate)
		{
			Mesaj mesaj = new Mesaj();
			mesaj.title = Custom.GetLocalizeStr("RATE US");
			mesaj.msg = Custom.GetLocalizeStr("\n\nDo you enjoy the game?", Custom.ToCurrency(GameManager.Instance.rateMoney));
			mesaj.url = "market://details?id=com.solnetro.driveline";
			mesaj.odul = GameManager.Instance.rateMoney;
			mesaj.positiveAction = RatePositiveAction;
			mesaj.negativeAction = RateNegativeAction;
			mesaj.positiveButtonTitle = "Yes";
			mesaj.negativeButtonTitle = "No";
			mesaj.hasAction = true;
			mesajlar.Add(mesaj);
		}
		else if (bedavaKazansinMi)
		{
			Mesaj mesaj = new Mesaj();
			mesaj.title = Custom.GetLocalizeStr("NEED COINS?");
			mesaj.msg = Custom.GetLocalizeStr("\n\nWould you like to earn free coins?");
			mesaj.url = null;
			mesaj.odul = 0;
			mesaj.positiveAction = FreeCoinPositiveAction;
			mesaj.negativeAction = FreeCoinNegativeAction;
			mesaj.positiveButtonTitle = "Yes";
			mesaj.negativeButtonTitle = "No";
			mesaj.hasAction = true;
			mesajlar.Add(mesaj);
		}
	}

	private void OnEnable()
	{
		mesajSayisi.SetActive(false);
		mesajlar = new List<Mesaj>();
		positiveAction = PositiveAction;
		negativeAction = NegativeAction;
		if (ES2.Exists("Mesajlar"))
		{
			gorulduMesajlar = ES2.LoadList<string>("Mesajlar");
		}
		StartCoroutine(CheckMessages());
	}

	/// <summary>
	/// Opens the message's url, if it has one, and grants odul one second later through Odullendir.
	/// It then runs the message's own callback.
	/// </summary>
	private void PositiveAction()
	{
		if (!string.IsNullOrEmpty(tiklananMesaj.url))
		{
			GoToUrl();
		}
		if (tiklananMesaj.odul > 0)
		{
			StartCoroutine(Odullendir(tiklananMesaj.odul));
		}
		if (tiklananMesaj.positiveAction != null)
		{
			tiklananMesaj.positiveAction();
		}
	}

	private void GoToUrl()
	{
		tiklananMesaj.url = Custom.UrlDecode(tiklananMesaj.url);
		Application.OpenURL(tiklananMesaj.url);
	}

	private void NegativeAction()
	{
		if (tiklananMesaj.negativeAction != null)
		{
			tiklananMesaj.negativeAction();
		}
	}

	private IEnumerator Odullendir(int odul)
	{
		yield return new WaitForSeconds(1f);
		GameManager.Instance.UpdateMoney(odul, PriceType.Money, Operation.Add);
	}

	/// <summary>
	/// Shows the first pending message. tiklananMesaj stays set after the popup opens, because the
	/// button wrappers read it later. An id is recorded and saved under "Mesajlar" so the message
	/// is filtered out on later enables.
	/// </summary>
	private void OnClick()
	{
		if (!mesajVar)
		{
			tiklananMesaj = null;
			return;
		}
		tiklananMesaj = mesajlar[0];
		if (tiklananMesaj.hasAction)
		{
			PopUpMsg.Instance.Message(tiklananMesaj.title, tiklananMesaj.msg, string.Empty, positiveAction, negativeAction, false, tiklananMesaj.positiveButtonTitle, tiklananMesaj.negativeButtonTitle);
		}
		else
		{
			PopUpMsg.Instance.MessageNoButton(tiklananMesaj.title, tiklananMesaj.msg, string.Empty, false);
		}
		if (!string.IsNullOrEmpty(tiklananMesaj.id) && !gorulduMesajlar.Contains(tiklananMesaj.id))
		{
			gorulduMesajlar.Add(tiklananMesaj.id);
			ES2.Save(gorulduMesajlar, "Mesajlar");
		}
		mesajlar.RemoveAt(0);
		mesajSayiLabel.text = Custom.ToString(mesajlar.Count);
		if (!mesajVar)
		{
			mesajSayisi.SetActive(false);
		}
	}

	/// <summary>
	/// Stamps "rateus" 2592000 past the current timestamp, whereas a refusal stamps the current
	/// timestamp itself.
	/// </summary>
	private void RatePositiveAction()
	{
		ES2.Save(Custom.UtcTimestampNow() + 2592000, "rateus");
	}

	private void RateNegativeAction()
	{
		// Invoke finds the method by the string in rate_neg_msg, so that constant must stay equal
		// to RateNegativePopup's name.
		Invoke(rate_neg_msg, 0.2f);
		ES2.Save(Custom.UtcTimestampNow(), "rateus");
	}

	private void RateNegativePopup()
	{
		PopUpMsg.Instance.MessageNoButton("THANK YOU!", "\n\n\nThank you for your feedback.", string.Empty);
	}

	/// <summary>
	/// Both answers stamp "bedava", which feeds the bedavaKazansinMi check. Yes also opens the
	/// store's free section.
	/// </summary>
	private void FreeCoinPositiveAction()
	{
		ES2.Save(Custom.UtcTimestampNow(), "bedava");
		MenuManager.Instance.GoToStoreFree();
	}

	private void FreeCoinNegativeAction()
	{
		ES2.Save(Custom.UtcTimestampNow(), "bedava");
	}
}
