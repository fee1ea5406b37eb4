/*
 * On enable, shows the try-again price amount. The money icon is shown only when the price type is
 * Money.
 */
using UnityEngine;

public class TryAgainPriceUI : MonoBehaviour
{
    [SerializeField]
    private UILabel price;
    [SerializeField]
    private GameObject moneyIcon;

    private void OnEnable()
    {

		PriceGroup tryAgainPrice = LevelManager.Instance.CalculateTryAgainPrice ();
		moneyIcon.SetActive (tryAgainPrice.type.Equals (PriceType.Money));
		this.price.text = Custom.ToString(tryAgainPrice.amount);
    }
}
