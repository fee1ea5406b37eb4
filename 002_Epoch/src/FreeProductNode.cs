using UnityEngine;

// The free-offer row of the store, beside StoreProductNode. A tap earns the offer's coins, after a video or on opening
// its address, once within GameManager.CanUseFreeProduct's time.
public class FreeProductNode : MonoBehaviour
{
	public FreeOperation type;
	[SerializeField] private UILabel gameMoney;

	public MarketBedava bedava;

	public void Set(MarketBedava freeProduct)
	{
		bedava = freeProduct;
		if (gameMoney != null)
			gameMoney.text = Custom.ToCurrency(freeProduct.oyunPara);
	}

	void OnClick()
	{
		if (!GameManager.Instance.CanUseFreeProduct(bedava))
			return;
		if (string.IsNullOrEmpty(bedava.clickUrl))
		{
			Adunion4Unity.Instance.ShowVideoAd("14");
			AdVedioCallBack.Instance.SetCallback(Odullendir);
		}
		else
		{
			Application.OpenURL(bedava.clickUrl);
			Odullendir();
		}
	}

	void Odullendir()
	{
		ES2.Save(Custom.UtcTimestampNow(), Db.frees + bedava.enumTip);
		GameManager.Instance.UpdateMoney(bedava.oyunPara, PriceType.Money, Operation.Add);
		if (Delegates.OnFreeProductsRefreshed != null)
			Delegates.OnFreeProductsRefreshed();
	}
}
