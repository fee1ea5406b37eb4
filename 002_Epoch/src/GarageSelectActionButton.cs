/*
 * On enable, shows the unlock button for unowned vehicles and the select-and-go button for owned
 * ones.
 */
using UnityEngine;

public class GarageSelectActionButton : MonoBehaviour
{
    [SerializeField]
    private GameObject unlockButton;
    [SerializeField]
    private GameObject selectAndGoButton;

    private void OnEnable()
    {
        this.unlockButton.SetActive(!GarageBase.Instance.isOwned);
        this.selectAndGoButton.SetActive(GarageBase.Instance.isOwned);
    }

}
