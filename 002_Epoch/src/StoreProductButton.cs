/*
 * Registers its UIButton with the parent StoreUIManager and keeps the product id, which a click
 * sends to Adunion4Unity.Instance.Pay after hiding the top message.
 */
using UnityEngine;

public class StoreProductButton : MonoBehaviour 
{
	[SerializeField] private GameObject money;
	[SerializeField] private GameObject free;
	private StoreUIManager storeUI;
	private string productId;
	
	public void SetPurchaseButton(MarketUrun product)
	{
		storeUI = GetComponentInParent<StoreUIManager>();
		storeUI.AddButton(GetComponent<UIButton>());
		productId = product.urunId;
	}
	
	private void OnClick()
	{
		Debug.Log("+++ StoreProductButton.OnClick");
		TopMsgUI.Instance.Hide();
		
		Adunion4Unity.Instance.Pay(productId);
	}
	
}
