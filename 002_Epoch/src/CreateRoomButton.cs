/*
 * When clicked, starts nearby multiplayer as host, creating a room.
 */
using UnityEngine;

public class CreateRoomButton : MonoBehaviour
{

    void OnClick()
    {        

        NearbyController.Instance.StartMultiplayer(false);
    }
}
