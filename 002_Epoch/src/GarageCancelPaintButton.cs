/*
 * Leaves paint mode and restores the vehicle's default or saved style.
 */
using UnityEngine;

public class GarageCancelPaintButton : MonoBehaviour
{
    

    private void OnClick()
    {
        GarageUIManager.Instance.Paint(false);
        GarageBase.Instance.DefaultVehicleStyle();
    }
}
