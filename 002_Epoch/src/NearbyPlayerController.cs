using UnityEngine;

/// <summary>
/// This is the type of the values in NearbyController.players.
/// </summary>
public class NearbyPlayerController : MonoBehaviour
{
    public string playerName;
    public string vehicleId;

    // Use this for initialization
    void Start()
    {
        NGUITools.AddMissingComponent<UILabel>(gameObject).text = playerName + " (" + vehicleId + ")";
    }

    // Update is called once per frame
    void Update()
    {

    }
}
