using System.Collections.Generic;
using UnityEngine;

public class NearbyController : MonoBehaviour
{
    [SerializeField]
    private GameObject roomPrefab;

    [SerializeField]
    private UIGrid roomGrid;

    [SerializeField]
    private GameObject lobbyPanel;

    [SerializeField]
    private GameObject menuPanel;

    /// <summary>
    /// The button scripts reach this controller only through this static field, so it must be set
    /// before they are clicked.
    /// </summary>
    public static NearbyController Instance;
    
    private const string defaultPlayerName = "Player 123";
    private const string defaultRoomName = "New Room";

    private string roomName;
    private string playerName;
    private string vehicleId;    
    private string statusMsg;
    
    public NearbyRoom currentRoom;
    public Dictionary<string, NearbyPlayerController> players = new Dictionary<string, NearbyPlayerController>();
    
    private Dictionary<string, GameObject> discoveredRooms;

    private bool joining;

    public bool Joining
    {
        get
        {
            return joining;
        }
        set
        {
            joining = value;
        }
    }

    public void UpdateRoomList(string m_endpointId, GameObject roomObj)
    {
        
    }

    void Awake()
    {
        
    }

    public void SetRoomSpecs(string m_roomName, string m_playerName, string m_vehicleId)
    {
        
    }    

    /// <summary>
    /// JoinToRoom passes true and CreateRoomButton passes false for m_joining.
    /// </summary>
    public void StartMultiplayer(bool m_joining)
    {
        
    }

    void StartDiscovery()
    {
        
    }

    void OnRoomFound(NearbyRoom room, bool available)
    {
        
    }     

    internal void CreateRoom(string roomName, bool autoconnect)
    {
        
    }

    public void EnterRoom(string m_roomName)
    {
        
    }

    void OnPlayerFound(NearbyPlayer player, byte[] data)
    {
        
    }

    void ShowLobbyPanel()
    {        

    }

    void HideLobbyPanel()
    {

    }

    public void CancelMultiplayer()
    {

    }

    void OnDisable()
    {

    }

    void HideMenuPanel()
    {

    }

    void ShowMenuPanel()
    {

    }
}
