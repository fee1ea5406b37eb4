/*
 * When clicked, starts nearby multiplayer in joining mode, searching for rooms.
 */
using UnityEngine;

public class JoinToRoom : MonoBehaviour {

    private void OnClick()
    {

        NearbyController.Instance.StartMultiplayer(true);
    }    
}
