/*
 * Steps the garage to the next or previous vehicle, chosen by the serialized action; both
 * directions wrap around in GarageBase.
 */
using UnityEngine;

public class GaragePrevNextButton : MonoBehaviour
{
    [SerializeField]
    private GarageButtonAction action;



    private void OnClick()
    {
        if (this.action == GarageButtonAction.Next)
        {
            GarageBase.Instance.NextVehicle();
            return;
        }
        if (this.action == GarageButtonAction.Prev)
        {
            GarageBase.Instance.PrevVehicle();
            return;
        }
    }

    private enum GarageButtonAction
    {
        Prev,
        Next
    }
}
