using UnityEngine;

/// <summary>
/// This is the type of the values in NearbyController.players.
/// </summary>
public class NearbyPlayerController : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
