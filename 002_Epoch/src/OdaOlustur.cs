using UnityEngine;

// A room NearbyController lists in its roomGrid; a tap on it enters the room.
public class OdaOlustur : MonoBehaviour
{
    public string roomName;

    // Use this for initialization
    void Start()
    {
        GetComponentInChildren<UILabel>().text = roomName;
    }

    void OnClick()
    {
        NearbyController.Instance.EnterRoom(roomName);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
