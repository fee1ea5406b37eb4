/*
 * Pools a fixed set of AI traffic cars and drives them from level-state events. Each car is an
 * OvertakeAI record bound one-to-one to a spawnpoint. FirstInitialization must run first: it
 * gathers spawnpoints from AISpawner components under the "WaypointCircuit"-tagged object, sorts
 * them by name, pairs the k-th VehicleAIControl child with the k-th spawnpoint and assigns
 * material indices. Later calls only re-prepare the pool. SpawnAIs activates cars in list order,
 * capped by a per-round budget and an at-once limit, while RemoveAI, HideAll and RestartGame
 * return cars to a hidden, parked state. A coroutine fades a shared material's "_Light" value
 * while the player is in a tunnel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AIManager : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake, so the most recently awakened manager is the one other scripts reach.
	/// </summary>
	public static AIManager Instance;

	[Serializable]
	private class OvertakeAI
	{
		public GameObject m_gameObject;

		public Transform m_transform;

		public VehicleAIControl vehicleAIControl;

		public TrackingCarInfo trackingCarInfo;

		public Transform spawnpoint;

		public WaypointTrigger waypointTrigger;

		public bool isInit;

		public MeshRenderer[] meshes;

		public int materialIndex;

		public bool isActive
		{
			get
			{
				// The Unity object check also fails for destroyed objects, and hidden pooled cars
				// fail activeInHierarchy, so only visible, initialized cars count.
				return isInit && m_gameObject && m_gameObject.activeInHierarchy;
			}
		}

		/// <summary>
		/// Caches the car's components and the spawnpoint's WaypointTrigger, stops the car, then
		/// Reposition shows it at the spawnpoint; an already assigned m_transform is kept.
		/// </summary>
		public void Init(GameObject go, Transform m_spawnpoint)
		{
			m_gameObject = go;
			if (m_transform == null)
			{
				m_transform = m_gameObject.transform;
			}
			trackingCarInfo = m_gameObject.GetComponent<TrackingCarInfo>();
			vehicleAIControl = m_gameObject.GetComponent<VehicleAIControl>();
			waypointTrigger = m_spawnpoint.GetComponent<WaypointTrigger>();
			spawnpoint = m_spawnpoint;
			meshes = m_gameObject.GetComponentsInChildren<MeshRenderer>();
			vehicleAIControl.SetDriving(false);
			vehicleAIControl.SlowDown(false);
			Reposition();
			isInit = true;
		}

		public void Reposition()
		{
			// Both tracking indices start at the spawnpoint's waypoint index so progress tracking
			// begins where the car is placed rather than where it last drove.
			trackingCarInfo.currentWaypointInd = waypointTrigger.index;
			trackingCarInfo.latestWaypointInd = waypointTrigger.index;
			m_transform.position = spawnpoint.position;
			m_transform.rotation = spawnpoint.rotation;
			m_gameObject.SetActive(true);
		}

		/// <summary>
		/// Stops, restyles, hides and parks the car at its spawnpoint. It does nothing when no
		/// spawnpoint was assigned. materialIndex indexes quality.materials, so it must stay below
		/// that array's length for every quality setting used.
		/// </summary>
		public void ResetAI(QualitySetting quality)
		{
			if (spawnpoint)
			{
				vehicleAIControl.SetDriving(false);
				vehicleAIControl.SlowDown(false);
				vehicleAIControl.activateShadow = quality.shadowActive;
				if (meshes == null)
				{
					meshes = m_transform.GetComponentsInChildren<MeshRenderer>();
				}
				// Assigns sharedMaterial, so every renderer of the car ends up using the same
				// material asset from the quality setting.
				for (int i = 0; i < meshes.Length; i++)
				{
					meshes[i].sharedMaterial = quality.materials[materialIndex];
				}
				m_gameObject.SetActive(false);
				trackingCarInfo.currentWaypointInd = waypointTrigger.index;
				trackingCarInfo.latestWaypointInd = waypointTrigger.index;
				m_transform.position = spawnpoint.position;
				m_transform.rotation = spawnpoint.rotation;
			}
		}

		public void SlowDown(bool slowDown)
		{
			if (isActive)
			{
				vehicleAIControl.SlowDown(slowDown);
			}
		}

		public void SetDriving(bool m_Driving)
		{
			if (isActive)
			{
				vehicleAIControl.SetDriving(m_Driving);
			}
		}

		/// <summary>
		/// Same placement as Reposition, plus the given lap count is copied into the car's tracking
		/// info so the new car is counted on the player's lap.
		/// </summary>
		public void Spawn(int laps)
		{
			trackingCarInfo.laps = laps;
			trackingCarInfo.currentWaypointInd = waypointTrigger.index;
			trackingCarInfo.latestWaypointInd = waypointTrigger.index;
			m_transform.position = spawnpoint.position;
			m_transform.rotation = spawnpoint.rotation;
			m_gameObject.SetActive(true);
		}

		public void SetMaterialIndex(int ind)
		{
			materialIndex = ind;
		}
	}

	/// <summary>
	/// Orders by GameObject name with string comparison, so "SP10" sorts before "SP2" because '1'
	/// is less than '2'.
	/// </summary>
	public class TransformNameComparer : IComparer
	{
		public int Compare(object x, object y)
		{
			return ((Transform)x).name.CompareTo(((Transform)y).name);
		}
	}

	[SerializeField]
	private int totalSpawned;

	/// <summary>
	/// Per-round spawn budget checked by SpawnAIs; during play FirstInitialization also requires
	/// exactly this many spawnpoints, and zero skips initialization entirely.
	/// </summary>
	public int toplamAISayisi = 10;

	[SerializeField]
	private int ayniAndaKacAktif = 4;

	[SerializeField]
	private int kacFarkliAI = 4;

	private int m_sahnedeAktifSayi;

	private LevelState state;

	[SerializeField]
	private bool initialized;

	/// <summary>
	/// Set when a round finishes so that the next Initialized state runs RestartGame.
	/// </summary>
	private bool roundFinished;

	[SerializeField]
	private QualitySetting[] qualitySettings = new QualitySetting[2];

	private QualitySetting currentQuality = new QualitySetting();

	[SerializeField]
	private List<OvertakeAI> aiVehicles = new List<OvertakeAI>();

	[SerializeField]
	private List<Transform> spawnpoints = new List<Transform>();

	private Material aiMaterial;

	private bool playerInTunnel;

	/// <summary>
	/// MoveTowards step per second; fading from 1 to 0.5 at this rate takes about one second.
	/// </summary>
	private float tunnelLightSmooth = 0.5f;

	private const string lightVal = "_Light";

	private Transform m_playerTransform;

	private TrackingCarInfo m_playerTrackingInfo;

	private string hideAllFunc = "HideAll";

	private const string waypointYok = "AI Spawn edilecek waypoint bulunamadı";

	private const string waypointYetersiz = "BILGI: spawnpoint sayısı oluşturulacak yapay zeka sayısından küçük";

	private const string yapayZekaParentYok = "Sahnede yapay zeka yok - parent";

	private const string levelIcinYapaZekaSayisiDoldu = "Bu mod için oluşabilecek yapay zeka bitti";

	private const string waypointVeyaAIKalmadi = "AI veya waypoint kalmadı";

	/// <summary>
	/// The getter recounts active cars on every read instead of returning the stored field, so a
	/// value written by the setter is replaced on the next read.
	/// </summary>
	private int sahnedeAktifSayi
	{
		get
		{
			m_sahnedeAktifSayi = 0;
			for (int i = 0; i < aiVehicles.Count; i++)
			{
				if (aiVehicles[i].isActive)
				{
					m_sahnedeAktifSayi++;
				}
			}
			return m_sahnedeAktifSayi;
		}
		set
		{
			m_sahnedeAktifSayi = value;
		}
	}

	private Material[] aiMaterials
	{
		get
		{
			return currentQuality.materials;
		}
	}

	private void Awake()
	{
		Instance = this;
		Reset();
	}

	private void Reset()
	{
		totalSpawned = 0;
		roundFinished = false;
		sahnedeAktifSayi = 0;
	}

	private QualitySetting GetQuality()
	{
		// Uses the options' quality when a GameManager exists, otherwise the first setting's own
		// quality; with no match the first setting is returned.
		GraphicQuality graphicQuality = GameManager.Instance != null ? GameManager.Instance.options.graphicQuality : qualitySettings[0].graphicQuality;
		for (int i = 0; i < qualitySettings.Length; i++)
		{
			if (qualitySettings[i].graphicQuality == graphicQuality)
			{
				return qualitySettings[i];
			}
		}
		return qualitySettings[0];
	}

	private void OnEnable()
	{
		Delegates.OnLevelStateChanged += OnLevelStateChanged;
	}

	private void OnDisable()
	{
		Delegates.OnLevelStateChanged -= OnLevelStateChanged;
	}

	private void SlowDownAll(bool slowDown)
	{
		for (int i = 0; i < aiVehicles.Count; i++)
		{
			aiVehicles[i].SlowDown(slowDown);
		}
	}

	private void SetDrivingAll(bool m_Driving)
	{
		for (int i = 0; i < aiVehicles.Count; i++)
		{
			aiVehicles[i].SetDriving(m_Driving);
		}
	}

	/// <summary>
	/// Reacts to each level state and then stores it, because the Ready branch looks at the
	/// previous state.
	/// </summary>
	private void OnLevelStateChanged(LevelState _state)
	{
		if (_state == LevelState.Initialized)
		{
			if (roundFinished)
			{
				RestartGame();
			}
		}
		else if (_state == LevelState.Timeout)
		{
			SlowDownAll(true);
		}
		else if (_state == LevelState.Started)
		{
			SlowDownAll(false);
		}
		else if (_state == LevelState.Ready)
		{
			// A Ready that follows Timeout leaves cars slowed and not driving, and the early
			// return also keeps state at Timeout.
			if (state == LevelState.Timeout)
			{
				return;
			}
			SlowDownAll(false);
			SetDrivingAll(true);
		}
		else if (_state == LevelState.RoundFinished)
		{
			// Stopping by name only affects coroutines started by the same name, which is how
			// RestartGame starts CheckForTunnel.
			StopCoroutine("CheckForTunnel");
			roundFinished = true;
			SlowDownAll(true);
			// Cars are slowed now and hidden by HideAll 3.3 seconds later.
			Invoke(hideAllFunc, 3.3f);
		}
		state = _state;
	}

	/// <summary>
	/// Re-reads the quality setting, shows every car at its spawnpoint, waits half a second, then
	/// hides each one with the new quality's shadow flag and materials.
	/// </summary>
	private IEnumerator Prepare()
	{
		currentQuality = GetQuality();
		for (int i = 0; i < aiVehicles.Count; i++)
		{
			aiVehicles[i].Reposition();
		}
		yield return Yielders.Get(0.5f);
		for (int i = 0; i < aiVehicles.Count; i++)
		{
			aiVehicles[i].ResetAI(currentQuality);
		}
	}

	/// <summary>
	/// Reset clears the counters first. An initialized manager only re-prepares the pool; otherwise
	/// the pool is built once and initialized is set.
	/// </summary>
	public void FirstInitialization()
	{
		Reset();
		if (initialized)
		{
			StartCoroutine(Prepare());
			return;
		}
		if (toplamAISayisi == 0)
		{
			return;
		}
		spawnpoints = new List<Transform>();
		if (spawnpoints.Count == 0)
		{
			GameObject circuit = GameObject.FindGameObjectWithTag("WaypointCircuit");
			if (circuit)
			{
				AISpawner[] spawners = circuit.GetComponentsInChildren<AISpawner>();
				for (int i = 0; i < spawners.Length; i++)
				{
					for (int j = 0; j < spawners[i].spawnpoints.Count; j++)
					{
						spawnpoints.Add(spawners[i].spawnpoints[j].transform);
					}
				}
			}
		}
		Transform[] sortedSpawnpoints = spawnpoints.ToArray();
		Array.Sort(sortedSpawnpoints, new TransformNameComparer());
		spawnpoints = new List<Transform>(sortedSpawnpoints);
		// During play the manager disables itself unless exactly toplamAISayisi spawnpoints were
		// found, and in any mode unless the serialized aiVehicles list has one entry per
		// spawnpoint.
		if (Application.isPlaying && spawnpoints.Count != toplamAISayisi)
		{
			gameObject.SetActive(false);
			return;
		}
		if (aiVehicles.Count != spawnpoints.Count)
		{
			gameObject.SetActive(false);
			return;
		}
		// Includes inactive children; index k pairs the k-th control found with aiVehicles[k] and
		// spawnpoints[k], so hierarchy order decides which car starts where.
		VehicleAIControl[] aiControls = transform.GetComponentsInChildren<VehicleAIControl>(true);
		int materialInd = -1;
		for (int k = 0; k < aiVehicles.Count; k++)
		{
			OvertakeAI overtakeAI = aiVehicles[k];
			aiVehicles[k].Init(aiControls[k].gameObject, spawnpoints[k]);
			// With kacFarkliAI = 4, cars 0–3 get index 0, cars 4–7 index 1 and cars 8–11 index 2;
			// an index reaching aiMaterials.Length wraps back to 0.
			if (k % kacFarkliAI == 0)
			{
				materialInd++;
			}
			if (materialInd >= aiMaterials.Length)
			{
				materialInd = 0;
			}
			overtakeAI.SetMaterialIndex(materialInd);
		}
		initialized = true;
	}

	/// <summary>
	/// Clears the spawn count and hides every car. On tunnel tracks it caches the first car's
	/// shared material once and starts the light fade.
	/// </summary>
	private void RestartGame()
	{
		totalSpawned = 0;
		for (int i = 0; i < aiVehicles.Count; i++)
		{
			aiVehicles[i].ResetAI(currentQuality);
		}
		if (trackHasTunnel)
		{
			if (aiMaterial == null)
			{
				// Only the first car's renderer is sampled, so the fade reaches only renderers
				// that share that same material asset.
				MeshRenderer aiMesh = aiVehicles[0].m_gameObject.GetComponentInChildren<MeshRenderer>();
				if (aiMesh)
				{
					aiMaterial = aiMesh.sharedMaterial;
				}
			}
			StartCoroutine("CheckForTunnel");
		}
	}

	/// <summary>
	/// Nothing spawns on bonus stages, or for the first spawner on a loop track once the player is
	/// on the last lap.
	/// </summary>
	public void SpawnAIs(int aiSayisi, bool ilkSpawner = false)
	{
		if (LevelManager.Instance.isBonusStage)
		{
			return;
		}
		if (ilkSpawner && GameManager.Instance.isLoopTrack && playerTrackingInfo.isLastLap())
		{
			return;
		}
		if (totalSpawned >= toplamAISayisi)
		{
			Custom.DebugLog(levelIcinYapaZekaSayisiDoldu, Custom.DebugType.None);
			return;
		}
		// vehicleInd starts at totalSpawned, so across calls cars are handed out in list order and
		// none is reused until RestartGame resets the count.
		int spawned = 0;
		int vehicleInd = totalSpawned;
		while (spawned < aiSayisi)
		{
			if (spawned >= aiVehicles.Count)
			{
				Custom.DebugLog(waypointVeyaAIKalmadi, Custom.DebugType.None);
				break;
			}
			if (sahnedeAktifSayi >= ayniAndaKacAktif)
			{
				break;
			}
			if (aiVehicles.Count > vehicleInd)
			{
				aiVehicles[vehicleInd].Spawn(playerTrackingInfo.laps);
				vehicleInd++;
				spawned++;
			}
			else
			{
				Custom.DebugLog(waypointVeyaAIKalmadi, Custom.DebugType.None);
				break;
			}
		}
		// The budget grows by the requested count, not the number spawned: from totalSpawned 0,
		// asking for 3 when the at-once cap allows 1 spawns car 0 but sets totalSpawned to 3, so
		// the next call starts at car 3.
		totalSpawned += aiSayisi;
	}

	/// <summary>
	/// Hides and parks the car that owns the given control; a control not in the pool is ignored.
	/// </summary>
	public void RemoveAI(VehicleAIControl aiControl)
	{
		for (int i = 0; i < aiVehicles.Count; i++)
		{
			if (aiVehicles[i].vehicleAIControl == aiControl)
			{
				aiVehicles[i].ResetAI(currentQuality);
				break;
			}
		}
	}

	private void HideAll()
	{
		for (int i = 0; i < aiVehicles.Count; i++)
		{
			aiVehicles[i].ResetAI(currentQuality);
		}
	}

	public void SetLap(int lap)
	{
		for (int i = 0; i < aiVehicles.Count; i++)
		{
			OvertakeAI overtakeAI = aiVehicles[i];
			if (!overtakeAI.isActive)
			{
				continue;
			}
			// With 100 waypoints the limit is 95: a car at waypoint 94 takes the given lap, while
			// a car at 95 or later has its own lap count decremented instead.
			if (overtakeAI.trackingCarInfo.currentWaypointInd < CachedComponents.Instance.waypoints.Length - 5)
			{
				overtakeAI.trackingCarInfo.laps = lap;
			}
			else
			{
				overtakeAI.trackingCarInfo.laps--;
			}
		}
	}

	private bool trackHasTunnel
	{
		get
		{
			if (GameManager.Instance == null)
			{
				return false;
			}
			return GameManager.Instance.trackHasTunnel;
		}
	}

	public void PlayerInTunnel(bool inTunnel)
	{
		playerInTunnel = inTunnel;
	}

	/// <summary>
	/// Loops every frame until stopped, moving "_Light" toward 1 outside tunnels and 0.5 inside at
	/// tunnelLightSmooth per second; aiMaterial must already be set.
	/// </summary>
	private IEnumerator CheckForTunnel()
	{
		while (true)
		{
			float targetLight = !playerInTunnel ? 1f : 0.5f;
			float currentLight = aiMaterial.GetFloat(lightVal);
			if (!Mathf.Approximately(currentLight, targetLight))
			{
				currentLight = Mathf.MoveTowards(currentLight, targetLight, Time.deltaTime * tunnelLightSmooth);
				aiMaterial.SetFloat(lightVal, currentLight);
			}
			yield return null;
		}
	}

	/// <summary>
	/// Looked up from CachedComponents on first use and cached after that.
	/// </summary>
	private Transform playerTransform
	{
		get
		{
			if (m_playerTransform == null)
			{
				m_playerTransform = CachedComponents.Instance.playerTransform;
			}
			return m_playerTransform;
		}
	}

	/// <summary>
	/// Looked up from CachedComponents on first use and cached; SpawnAIs reads the player's laps
	/// and last-lap state through it.
	/// </summary>
	private TrackingCarInfo playerTrackingInfo
	{
		get
		{
			if (m_playerTrackingInfo == null)
			{
				m_playerTrackingInfo = CachedComponents.Instance.playerTrackingInfo;
			}
			return m_playerTrackingInfo;
		}
	}
}
