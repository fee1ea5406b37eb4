using UnityEngine;

// The free-offer row of the store, beside StoreProductNode.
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
}
