/*
 * On click, removes the assigned YeniOyun ad from the store; when it has an oyunUrl, its oyunPara
 * is also added as money after a two-second wait.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NewGameButton: MonoBehaviour
{
	private bool prized = false;
	private YeniOyun ad = new YeniOyun();
	public void Set(YeniOyun _ad)
	{
		ad = _ad;
	}
	
	void OnClick()
	{
		if (ad != null && string.IsNullOrEmpty(ad.oyunUrl))
        {
			StoreManager.Instance.RemoveNewGameAd(ad);
			return;
        }
		StoreManager.Instance.RemoveNewGameAd(ad);
		StartCoroutine(GivePrize());
	}
	
	IEnumerator GivePrize()
	{
		// Once a prize has been granted, later clicks pay nothing.
		if(prized)
			yield break;
		yield return Yielders.Get(2f);
		prized = true;
		GameManager.Instance.UpdateMoney(ad.oyunPara, PriceType.Money, Operation.Add);
	}
}
