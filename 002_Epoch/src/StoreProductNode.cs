/*
 * Fills one store entry from a MarketUrun: wires the child purchase button, sets the price, picks
 * a coin icon by position and shows the game-money amount.
 */
using UnityEngine;

public class StoreProductNode : MonoBehaviour 
{
	[SerializeField] private UILabel gameMoney;
	
	[SerializeField] private UILabel storePrice;
	[SerializeField] private UISprite moneyIcon;
	[SerializeField] private GameObject discountObj;
	
	public MarketUrun urun;
	
	public void SetCoin(int ind, MarketUrun product)
	{
		urun = product;
		
		GetComponentInChildren<StoreProductButton>().SetPurchaseButton(urun);
		
		storePrice.text = product.marketFiyat;
		Debug.Log("+++ price " + storePrice.text);
		// Indices 0 to 3 replace the market price with a fixed label; any other index keeps
		// marketFiyat.
		switch (ind) 
		{
		case 0:
			storePrice.text = "$1.99";
			break;

		case 1:
			storePrice.text = "$2.99";
			break;

		case 2:
			storePrice.text = "$4.99";
			break;

		case 3:
			storePrice.text = "$8.99";
			break;

		}
		discountObj.SetActive(false);
		if(moneyIcon != null)
		{
			// Index 0 looks for sprite Coin1 and index 3 for Coin4; the icon stays unchanged if no
			// atlas holds it.
			string coinSpriteName = "Coin"+(ind+1);		
			UIAtlas atlas = GameManager.Instance.FindAtlasOfSprite(coinSpriteName);
			if(atlas != null)
			{
				moneyIcon.atlas = atlas;
				moneyIcon.spriteName = coinSpriteName;
			}
		}
		
		for(int i=0; i<product.varliklar.Count; i++)
		{
			MarketVarlik marketVarlik = product.varliklar[i];
			// If several entries have enumTip 0, the last one sets the label.
			if((int)marketVarlik.enumTip==0)
			{
				gameMoney.text = Custom.ToCurrency(marketVarlik.oyunPara);
			}
		}
	}
}
