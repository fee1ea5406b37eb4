using UnityEngine;

public class TryAgainPriceUI : MonoBehaviour
{
    [SerializeField]
    private UILabel price;
    [SerializeField]
    private GameObject moneyIcon;

    private void OnEnable()
    {

		PriceGroup price = LevelManager.Instance.CalculateTryAgainPrice ();
		// The money icon appears only for money prices. Other price types show the bare amount.
		moneyIcon.SetActive (price.type.Equals (PriceType.Money));
		this.price.text = Custom.ToString(price.amount);
    }
}
