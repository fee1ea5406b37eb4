/*
 * Fills a UIGrid with one prefab instance per item from a list chosen by nodeType, such as the
 * current mode's tracks, store products or leaderboard users. Each item goes to its instance's
 * CreatedListNode together with its index, extraObj and this list. OnEnable either rebuilds the
 * nodes or, when they already exist and rebuilding is off, passes the same objects again through
 * Refresh. OnDisable clears the nodes when reCreate is set. If leaderboard users are still empty,
 * building waits in a coroutine that polls for them. An empty item list shows noObjectMsg instead
 * of any nodes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CreateNodeList : MonoBehaviour {
	public enum NodeType {
		Mode = 0,
		Season = 1,
		Event = 2,
		Track = 3,
		Friend = 4,
		StoreProduct = 5,
		CountrySelection = 6,
		LeaderboardTracks = 7,
		LeaderboardUsers = 8,
		Achievements = 9,
		Gender = 10,
		MyChallenges = 11,
		ReceivedChallenges = 12,
		NewGame = 13,
	}

	[SerializeField]
	bool manual;
	[SerializeField]
	bool reCreate;
	[SerializeField]
	GameObject prefab;
	public NodeType nodeType;
	[SerializeField]
	GameObject extraObj;
	[SerializeField]
	GameObject noObjectMsg;

	UIGrid grid;
	/// <summary>
	/// Index i here always pairs with objects[i], which Refresh relies on.
	/// </summary>
	public List<CreatedListNode> createdNodes = new List<CreatedListNode>();
	IList<object> objects;
	
	object obj;

	private float waitSeconds = 8f;	//Leaderboard'dan maksimum bekleme suresi 8 saniye olacaktir.

	public virtual void Awake() {
		grid = GetComponentInChildren<UIGrid>();
		Custom.ClearNodes(grid.transform);
	}

	public virtual void OnEnable() {
		if (!enabled) return;

		// && binds tighter than ||, so nodes are rebuilt when reCreate is on and manual is off, or
		// whenever nothing has been loaded yet. In every other case Refresh reuses objects, and
		// objects must hold at least as many items as createdNodes.
		if (!manual && reCreate || objects == null) {
			CreateNodes();
		} else {
			Refresh();
		}

		Reposition();
	}

	public void Reposition() {
		grid.repositionNow = true;
	}

	public void Refresh() {
		for (int i = 0; i < createdNodes.Count; i++) {
			createdNodes[i].SetObject(i, objects[i], extraObj, this);
		}
	}

	void OnDisable() {
		if (!Application.isPlaying) return;

		if (reCreate) {
			Custom.ClearNodes(grid.transform);
			createdNodes = new List<CreatedListNode>();
		}
	}

	/// <summary>
	/// With refresh true and nodes already present, only Refresh runs and the item list is not read
	/// again; otherwise the grid is cleared first.
	/// </summary>
	public void CreateNodes (bool refresh = false) {
		if (!refresh) {
			Custom.ClearNodes(grid.transform);
			createdNodes = new List<CreatedListNode>();
		} else {
			if (createdNodes.Count > 0) {
				Refresh();
				return;
			}
		}

		if (nodeType == NodeType.Track) {
			Track[] _tracks = null;
			
			// Tracks come from the current mode's trackInfos when a mode is set, and from the full
			// GameManager track list otherwise.
			if (GameManager.Instance.currentModeCore != null) {//Eventte oynayinca current mode eventler olacak!
				ModeTrackInfo[] _trackInfos = GameManager.Instance.currentModeCore.trackInfos;
				_tracks = new Track[_trackInfos.Length];
				
				for (int i = 0; i < _tracks.Length; i++) {
					_tracks[i] = _trackInfos[i].trackObj.m_track;
				}
			} else {
				_tracks = new Track[GameManager.Instance.tracks.Length];
				_tracks = GameManager.Instance.tracks;
			}
			
			objects = _tracks;
			
		} else if (nodeType == NodeType.Mode) {
			objects = GameManager.Instance.modes;
		} else if (nodeType == NodeType.StoreProduct) {
            objects = StoreManager.Instance.products.ToArray();
		} else if (nodeType == NodeType.LeaderboardTracks) {
			objects = GameManager.Instance.tracks;
		} else if (nodeType == NodeType.LeaderboardUsers) {
            waitSeconds = 8f;

            if (waitSeconds == 8f && GameManager.Instance.leaderboardUsers.Count == 0) {
                StartCoroutine(WaitForObjects());
                return;
			} else {
				objects = GameManager.Instance.leaderboardUsers.ToArray();
			}
		} else if (nodeType == NodeType.Achievements) {
			objects = GameManager.Instance.achievements.ToArray();
		}else if(nodeType == NodeType.NewGame) {
			objects = StoreManager.Instance.newGames.ToArray();
			if (objects.Count > 0)
			{
				Debug.Log("yeni oyunlarimiz olusacak");
			}
		}
		
		// Types with no branch above, such as Season or Friend, keep whatever objects held from
		// the previous call.
		if (objects == null || objects.Count == 0) {
			Custom.DebugLog(string.Format("olusacak obje yok: {0}", nodeType), Custom.DebugType.None);
			if (noObjectMsg) {
				noObjectMsg.SetActive(true);
			}
			return;
		}

		if (noObjectMsg) {
			noObjectMsg.SetActive(false);
		}

		// Each node's name starts with its index, so item 2 of a prefab named Row becomes "2 Row";
		// the rotation is copied from the prefab.
		for (int i = 0; i < objects.Count; i++) {
			GameObject _go = Custom.CreateObject(prefab, grid.transform);
			_go.transform.localRotation = prefab.transform.localRotation;
			_go.name = i.ToString() + " " + prefab.name;
			CreatedListNode _cln = _go.GetComponent<CreatedListNode>();

			_cln.SetObject(i, objects[i], extraObj, this);
			createdNodes.Add(_cln);
		}

		Reposition();
	}

	/// <summary>
	/// Counts down 8 seconds of frame time. As soon as leaderboard users appear, it calls
	/// CreateNodes again, which then takes the non-empty branch. If the time runs out, nothing is
	/// built and noObjectMsg is left as it was.
	/// </summary>
	IEnumerator WaitForObjects() {
		waitSeconds = 8f;

		while (waitSeconds > 0) {
			waitSeconds -= Time.deltaTime;

			if (GameManager.Instance.leaderboardUsers != null && GameManager.Instance.leaderboardUsers.Count > 0) {
				waitSeconds = 8f;
				CreateNodes();
				break;
			}
			
			yield return null;
		}
	}

}
