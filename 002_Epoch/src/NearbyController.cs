/*
 * Runs the nearby multiplayer lobby as a scene-wide singleton that the menu buttons reach through
 * Instance. StartMultiplayer either hosts, creating and entering a room, or discovers rooms and
 * lists each one in roomGrid as a roomPrefab entry keyed by endpoint id. Entering a room joins it
 * with the local vehicle id as a UTF-8 payload, and each reported player, the local one included,
 * gets a labelled object under lobbyPanel. The room, player and vehicle names must be set through
 * SetRoomSpecs, or by the defaults in StartMultiplayer, before EnterRoom runs. CancelMultiplayer
 * stops all nearby activity, destroys the lists and returns to the menu panel.
 */
using System.Collections.Generic;
using System.Text;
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
    /// Assigned in Awake, so the most recently awoken controller is the one used.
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
    
    /// <summary>
    /// Maps endpoint id to its list entry; the entries are owned here and destroyed when replaced
    /// or removed.
    /// </summary>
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

    /// <summary>
    /// A null roomObj removes the endpoint's entry. Any existing entry is destroyed first, so a
    /// rediscovered endpoint replaces its entry instead of making Dictionary.Add throw on a
    /// duplicate key. repositionNow has the grid lay out its children again.
    /// </summary>
    public void UpdateRoomList(string m_endpointId, GameObject roomObj)
    {
        if (discoveredRooms.ContainsKey(m_endpointId))
        {
            Destroy(discoveredRooms[m_endpointId]);
            discoveredRooms.Remove(m_endpointId);
        }

        if (roomObj != null)
            discoveredRooms.Add(m_endpointId, roomObj);

        roomGrid.repositionNow = true;
    }

    void Awake()
    {
        Instance = this;
        discoveredRooms = new Dictionary<string, GameObject>();
    }

    public void SetRoomSpecs(string m_roomName, string m_playerName, string m_vehicleId)
    {
        roomName = m_roomName;
        playerName = m_playerName;
        vehicleId = m_vehicleId;
    }    

    public void StartMultiplayer(bool m_joining)
    {
        Joining = m_joining;

        // Defaults are used only while roomName is null, so values given earlier through
        // SetRoomSpecs are kept.
        if (roomName == null)
            SetRoomSpecs(defaultRoomName, defaultPlayerName, GameManager.Instance.GetUserCurrentVehicleDetails().vehicleId);

        if (Joining)
            StartDiscovery();
        else
            CreateRoom(roomName, true);
    }

    void StartDiscovery()
    {
        NearbyRoom.FindRooms(OnRoomFound);
    }

    void OnRoomFound(NearbyRoom room, bool available)
    {
        // A room reported as unavailable only removes its entry.
        if (!available)
        {
            UpdateRoomList(room.EndpointId, null);
            return;
        }

        GameObject roomObj = Custom.CreateObject(roomPrefab, roomGrid.transform);
        roomObj.name = room.Name;
        roomObj.GetComponent<OdaOlustur>().roomName = room.Name;
        UpdateRoomList(room.EndpointId, roomObj);
    }     

    internal void CreateRoom(string roomName, bool autoconnect)
    {
        currentRoom = NearbyRoom.CreateRoom(roomName);

        if (autoconnect)
            EnterRoom(roomName);
    }

    public void EnterRoom(string m_roomName)
    {
        // The room is reused when it has the requested name; otherwise it is looked up by name, as
        // when a listed entry is tapped.
        if (currentRoom == null || currentRoom.Name != m_roomName)
            currentRoom = NearbyRoom.LookupRoom(m_roomName);

        NearbyPlayer me = new NearbyPlayer(playerName);
        byte[] data = Encoding.UTF8.GetBytes(vehicleId);
        currentRoom.JoinRoom(me, data, OnPlayerFound);
        // The local player is passed to OnPlayerFound directly, so it appears in the lobby like
        // the others.
        OnPlayerFound(me, data);

        HideMenuPanel();
        ShowLobbyPanel();
    }

    void OnPlayerFound(NearbyPlayer player, byte[] data)
    {
        GameObject playerObj = new GameObject(player.Name);
        playerObj.transform.SetParent(lobbyPanel.transform, false);

        NearbyPlayerController playerController = playerObj.AddComponent<NearbyPlayerController>();
        playerController.playerName = player.Name;
        playerController.vehicleId = Encoding.UTF8.GetString(data);
        // Dictionary.Add throws ArgumentException if this endpoint id is already present.
        players.Add(player.EndpointId, playerController);
    }

    void ShowLobbyPanel()
    {        
        lobbyPanel.SetActive(true);
    }

    void HideLobbyPanel()
    {
        lobbyPanel.SetActive(false);
    }

    public void CancelMultiplayer()
    {
        NearbyRoom.StopAll();
        currentRoom = null;

        foreach (NearbyPlayerController playerController in players.Values)
            Destroy(playerController.gameObject);
        players.Clear();

        // The keys are copied because UpdateRoomList removes entries, and changing a dictionary
        // while enumerating its Keys throws.
        foreach (string endpointId in new List<string>(discoveredRooms.Keys))
            UpdateRoomList(endpointId, null);

        HideLobbyPanel();
        ShowMenuPanel();
    }

    /// <summary>
    /// Stops nearby activity but leaves the lists and panels as they are.
    /// </summary>
    void OnDisable()
    {
        NearbyRoom.StopAll();
    }

    void HideMenuPanel()
    {
        menuPanel.SetActive(false);
    }

    void ShowMenuPanel()
    {
        menuPanel.SetActive(true);
    }
}
