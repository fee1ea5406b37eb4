/*
 * Leaves upgrade mode by returning the garage UI to default.
 */
using UnityEngine;

public class GarageCancelUpgradeButton : MonoBehaviour
{
    

    private void OnClick()
    {
        GarageUIManager.Instance.Upgrade(false);
    }
}
