/*
 * Keeps the player's saved state and the shared services for the whole game. Awake makes this the
 * singleton, keeps it across scene loads, runs the GameBase setup and then reads every record from
 * ES2 under its Db key, writing a default for a missing one. Money, vehicles, options, statistics
 * and achievements are changed through its methods, which save the changed record at once and
 * often raise a Delegates event; purchases pass through Pay, which checks the balance first. High
 * scores change only in memory until SaveLocalHiScores writes them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Prime31;

// Oyunun merkezi: kullanıcı verisi (ES2, Db isimleri), garaj, skorlar, başarımlar, servisler.
public class GameManager : GameBase
{
	public static GameManager Instance;
	public static List<MenuWindow> menuHistory = new List<MenuWindow>();
	/// <summary>
	/// Static so it survives scene loads; LoadGame sets it when a race scene is about to load.
	/// </summary>
	public static bool isRaced;

	public bool autoStart;

	public UserProfile profile;
	public UserFinance finance;
	public VehicleInventory vehicleInventory;
	public UserOptions options;
	public UserStatics statics;
	public List<UserHiScore> userHiScores;
	public List<string> invites;

	SocialManager social = new SocialManager();
	public GSObject gameServices { get { return social.gameServices; } }
	public List<LeaderboardUser> leaderboardUsers { get { return gameServices.currentLeaderboardUsers; } }
	public List<Achievement> achievements { get { return achievementsDB.achievements; } }

	/// <summary>
	/// LoadUserData reads defaultMoney, defaultOptions, vehicleDB and achievementsDB from GameBase,
	/// so the two base Awake steps and Reset come first.
	/// </summary>
	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
		OnGameSettingsAwake();
		OnGameBaseAwake();
		Reset();
		LoadUserData();
		social.Init();
		Delegates.OnCameraColorChanged += OnCameraColorChanged;
		Delegates.OnCameraDOFChanged += OnCameraDOFChanged;
	}

	void OnDestroy()
	{
		Delegates.OnCameraColorChanged -= OnCameraColorChanged;
		Delegates.OnCameraDOFChanged -= OnCameraDOFChanged;
	}

	#region Kayıtlar (ES2)

	void LoadUserData()
	{
		// A new random profile is built on every launch but kept only when no profile was saved.
		UserProfile newProfile = new UserProfile();
		newProfile.Create(Custom.RandomUser(), Custom.CreateClient());
		profile = Load(Db.playerProfile, newProfile);
		finance = Load(Db.playerFinance, new UserFinance(defaultMoney, defaultGold));
		UserOptions newOptions = new UserOptions();
		newOptions.Clone(defaultOptions);
		options = Load(Db.playerOptions, newOptions);
		Localization.language = options.language;
		statics = Load(Db.playerStatistics, new UserStatics());
		userHiScores = LoadList<UserHiScore>(Db.playerHiScores);
		invites = LoadList<string>(Db.davetler);

		if (ES2.Exists(Db.playerVehicles))
			vehicleInventory = ES2.Load<VehicleInventory>(Db.playerVehicles);
		else
		{
			// First launch: the default vehicle is given with its free color, and SelectVehicle
			// saves the new inventory.
			vehicleInventory = new VehicleInventory();
			AddUserVehicle(GetVehicleById(defaultVehicle));
			SelectVehicle(defaultVehicle);
		}
		// vehicleDB.Init specleri sıfırlar; yükseltilmiş araçlarınki geri yüklenir.
		for (int i = 0; i < vehicleInventory.vehicles.Count; i++)
			vehicleDB.UpdateSpecs(vehicleInventory.vehicles[i].vehicleId, vehicleInventory.vehicles[i].lastUpgradeInd);

		// Saved ids not found in achievementsDB are skipped; the rest are marked completed.
		List<string> completed = LoadList<string>(Db.achievements);
		for (int i = 0; i < completed.Count; i++)
		{
			Achievement achievement;
			if (achievementsDB.achievementById.TryGetValue(completed[i], out achievement))
				achievement.completed = true;
		}

		// The saved replay is JSON text; it is decoded back into ReplayData for the replay mode.
		if (ES2.Exists(Db.gameReplays))
			currentReplayData = SavedReplayObject.Parse(Json.decode(ES2.Load<string>(Db.gameReplays))).toReplayData();
	}

	/// <summary>
	/// A missing key is written with the default at once, so the next launch reads it back; the
	/// same default object is returned and stays in use.
	/// </summary>
	T Load<T>(string _name, T _default)
	{
		if (ES2.Exists(_name))
			return ES2.Load<T>(_name);
		ES2.Save(_default, _name);
		return _default;
	}

	List<T> LoadList<T>(string _name)
	{
		// A missing list gives an empty one, and nothing is written.
		return ES2.Exists(_name) ? ES2.LoadList<T>(_name) : new List<T>();
	}

	void SaveVehicles()
	{
		ES2.Save(vehicleInventory, Db.playerVehicles);
	}

	public void SaveOptions()
	{
		ES2.Save(options, Db.playerOptions);
	}

	#endregion

	#region Finans

	/// <summary>
	/// Sub negates the amount, so 50 with Sub adds -50. No balance check is made here; spending
	/// goes through Pay.
	/// </summary>
	public void UpdateMoney(int amount, PriceType priceType, Operation operation)
	{
		int value = operation == Operation.Add ? amount : -amount;
		if (priceType == PriceType.Gold)
			finance.gold += value;
		else
			finance.money += value;
		ES2.Save(finance, Db.playerFinance);
		if (Delegates.OnFinanceChanged != null)
			Delegates.OnFinanceChanged(priceType);
	}

	/// <summary>
	/// On false nothing is charged; on true UpdateMoney has already saved the finance and raised
	/// OnFinanceChanged.
	/// </summary>
	bool Pay(int _price, PriceType _priceType)
	{
		if (!finance.HasAmount(_priceType, _price))
			return false;
		UpdateMoney(_price, _priceType, Operation.Sub);
		return true;
	}

	/// <summary>
	/// Reads the timestamp FreeProductNode saves under the same Db.frees plus enumTip key; an offer
	/// never used, or whose time Custom.IsPassTime reports past houseAdCheckTime, is free again.
	/// </summary>
	public bool CanUseFreeProduct(MarketBedava freeProduct)
	{
		string key = Db.frees + freeProduct.enumTip;
		return !ES2.Exists(key) || Custom.IsPassTime(ES2.Load<long>(key), houseAdCheckTime);
	}

	#endregion

	#region Araçlar

	/// <summary>
	/// An unknown id leaves vehicle null, so callers get null.
	/// </summary>
	public Vehicle GetVehicleById(string vehicleId)
	{
		Vehicle vehicle;
		vehicleDB.vehiclesById.TryGetValue(vehicleId, out vehicle);
		return vehicle;
	}

	public VehicleAI GetAIVehicleById(string vehicleId)
	{
		VehicleAIObj ai = Array.Find(vehicleDB.vehicles.aiVehicles, a => a.vehicleId == vehicleId);
		return ai != null ? ai.self : null;
	}

	public UserVehicle GetUserVehicleById(string vehicleId)
	{
		// Null when the player does not own the vehicle; the two upgrade getters below expect an
		// owned id.
		return vehicleInventory.vehicles.Find(v => v.vehicleId == vehicleId);
	}

	public UserVehicle GetUserCurrentVehicle()
	{
		return GetUserVehicleById(vehicleInventory.currentVehicleId);
	}

	public Vehicle GetUserCurrentVehicleDetails()
	{
		return GetVehicleById(vehicleInventory.currentVehicleId);
	}

	public bool HasVehicle(string vehicleId)
	{
		return GetUserVehicleById(vehicleId) != null;
	}

	public int GetUserVehicleLastUpgradeInd(string vehicleId)
	{
		return GetUserVehicleById(vehicleId).lastUpgradeInd;
	}

	public int GetUserVehicleLastUpgradeLevel(string vehicleId)
	{
		return GetUserVehicleById(vehicleId).currentLevel;
	}

	// Aracın bedava gelen (fiyatı 0) ilk rengi.
	public int FindFreeVehicleColor(string vehicleId)
	{
		// FindIndex gives -1 when every color costs something, and Max turns that into 0; prices
		// 500, 0, 0 give 1.
		return Mathf.Max(0, Array.FindIndex(GetVehicleById(vehicleId).colors, c => c.price == 0));
	}

	void AddUserVehicle(Vehicle _vehicle)
	{
		int colorId = FindFreeVehicleColor(_vehicle.vehicleId);
		// lastUpgradeInd -1 means no upgrade bought, so currentLevel starts at the base level; the
		// free color is both owned and current, and no stickers are owned.
		vehicleInventory.vehicles.Add(new UserVehicle(_vehicle.vehicleId, -1, _vehicle.level, new List<int>(), new List<int> { colorId }, VehiclePaintStyle.Color, colorId));
	}

	public void SelectVehicle(string vehicleId)
	{
		vehicleInventory.currentVehicleId = vehicleId;
		SaveVehicles();
	}

	public bool UnlockVehicle(Vehicle vehicle)
	{
		if (!Pay(vehicle.price, vehicle.priceType))
			return false;
		AddUserVehicle(vehicle);
		SaveVehicles();
		return true;
	}

	// upgrades[i] aracın (level + i + 1). seviyesidir.
	public bool UpgradeVehicle(string vehicleId, int newUpgradeInd, int price, PriceType priceType)
	{
		if (!Pay(price, priceType))
			return false;
		UserVehicle userVehicle = GetUserVehicleById(vehicleId);
		userVehicle.lastUpgradeInd = newUpgradeInd;
		// Base level 2 with newUpgradeInd 0 gives level 3, matching the -1 start where
		// currentLevel equals the base level.
		userVehicle.currentLevel = GetVehicleById(vehicleId).level + newUpgradeInd + 1;
		// The same call LoadUserData uses to restore upgraded specs at launch.
		vehicleDB.UpdateSpecs(vehicleId, newUpgradeInd);
		SaveVehicles();
		return true;
	}

	List<int> GetStyleList(UserVehicle _userVehicle, VehiclePaintStyle _style)
	{
		// Returns the inventory's own list, so adding to it changes the saved vehicle.
		return _style == VehiclePaintStyle.Color ? _userVehicle.colors : _userVehicle.stickers;
	}

	public bool HasVehicleStyle(VehiclePaintStyle style, string vehicleId, int styleId)
	{
		UserVehicle userVehicle = GetUserVehicleById(vehicleId);
		return userVehicle != null && GetStyleList(userVehicle, style).Contains(styleId);
	}

	public void SetVehiclePaintStyle(string vehicleId, VehiclePaintStyle style, int styleId)
	{
		UserVehicle userVehicle = GetUserVehicleById(vehicleId);
		userVehicle.currentPaintStyle = style;
		userVehicle.currentStyleId = styleId;
		SaveVehicles();
	}

	public bool BuyVehiclePaintStyle(VehiclePaintStyle style, int styleId, int price, PriceType priceType, string vehicleId)
	{
		if (!Pay(price, priceType))
			return false;
		GetStyleList(GetUserVehicleById(vehicleId), style).Add(styleId);
		SetVehiclePaintStyle(vehicleId, style, styleId);
		return true;
	}

	#endregion

	#region Oyun

	public void StartGameShedule(float delay)
	{
		// With no level values yet, a regular game is built on the current mode's first track.
		if (levelValues == null)
			CreateNewRegularGame(currentModeCore.trackInfos[0].trackObj.m_track);
		// LoadGame runs by name after delay seconds through Unity's Invoke.
		Invoke("LoadGame", delay);
	}

	public void LoadGame()
	{
		isRaced = true;
		SceneManager.LoadScene(levelValues.track);
	}

	// Son yarışın replay'i (oyuncu aracı) saklanır; oyun açılırken replay modu için geri okunur.
	public void SaveReplay(ReplayData replayData)
	{
		ES2.Save(Json.encode(replayData.toSavedReplayObject()), Db.gameReplays);
	}

	public void IncreaseGameCount()
	{
		statics.totalPlayed++;
		ES2.Save(statics, Db.playerStatistics);
	}

	public void UpdateStatics(Type mode, string sceneName, LevelResults results)
	{
		statics.UpdateStats(mode.ToString(), sceneName, results);
		ES2.Save(statics, Db.playerStatistics);
	}

	#endregion

	#region Skorlar

	public UserHiScore GetUserHiScore(string sceneName, ScoreType scoreType)
	{
		// Null when this scene has no score of that type.
		return userHiScores.Find(h => h.sceneName == sceneName && h.scoreType == scoreType);
	}

	// Kayıtlı skor yalnızca daha iyisiyle değişir (TimeTrial'da düşük olan iyidir).
	public void AddHiScore(string sceneName, ScoreType scoreType, long score)
	{
		UserHiScore hiScore = GetUserHiScore(sceneName, scoreType);
		if (hiScore == null)
			userHiScores.Add(new UserHiScore(sceneName, scoreType, score));
		else
			hiScore.score = Custom.GetBestScore(scoreType, score, hiScore.score);
	}

	public void UpdateHiScore(UserHiScore hiScore)
	{
		AddHiScore(hiScore.sceneName, hiScore.scoreType, hiScore.score);
	}

	/// <summary>
	/// AddHiScore and UpdateHiScore change only the list in memory; this writes it.
	/// </summary>
	public void SaveLocalHiScores()
	{
		ES2.Save(userHiScores, Db.playerHiScores);
	}

	public long GetCurrentTrackHiScore(ScoreType scoreType)
	{
		UserHiScore hiScore = GetUserHiScore(levelTrackName, scoreType);
		return hiScore != null ? hiScore.score : 0;
	}

	#endregion

	#region Başarımlar ve Servisler

	public void CompleteAchievement(string achievementId)
	{
		// The indexer throws KeyNotFoundException for an unknown id.
		Achievement achievement = achievementsDB.achievementById[achievementId];
		achievement.completed = true;
		// All completed ids are saved, the list LoadUserData reads back at launch.
		ES2.Save(achievements.FindAll(a => a.completed).ConvertAll(a => a.achievementId), Db.achievements);
		gameServices.CompleteAchievement(achievementId, false);
		if (Delegates.OnAchievementCompleted != null)
			Delegates.OnAchievementCompleted(achievement);
		// The null checks let this run in scenes without the message bar or audio.
		if (TopMsgUI.Instance != null)
			TopMsgUI.Instance.UnlockAchievement(achievement);
		if (AudioController.Instance != null)
			AudioController.Instance.AchievementUnlocked();
	}

	/// <summary>
	/// True only when already logged in; otherwise it shows loading, starts the login and returns
	/// false without waiting for it.
	/// </summary>
	public bool PrepareGameServices()
	{
		if (social.isGSLoggedIn)
			return true;
		if (Delegates.OnSomethingLoading != null)
			Delegates.OnSomethingLoading(true, "LOADING");
		social.Login(SocialMediaName.GameServices);
		return false;
	}

	public Leaderboard SelectLeaderboard(Type mode, ScoreType scoreType, string sceneName)
	{
		return leaderboards.Find(l => l.mode == mode.ToString() && l.scoreType == scoreType && l.sceneName == sceneName);
	}

	public void ShowLeaderboard(string leaderboardId)
	{
		if (social.isGSLoggedIn)
			gameServices.ShowLeaderboardUI(leaderboardId);
		else
			gameServices.LoginAndShowLeaderboard(leaderboardId);
	}

	public void GS_RetrieveScores(string leaderboardId, bool friendsOnly)
	{
		// The id and friends flag are stored on gameServices before the request.
		gameServices.currentLeaderboardId = leaderboardId;
		gameServices.getOnlyFriends = friendsOnly;
		gameServices.RetrieveScores(leaderboardId, friendsOnly);
		gameServices.GetLeaderboardUsers();
	}

	#endregion

	#region Ayarlar

	public void ChangeControlType(ControlType controlType)
	{
		options.ctrlType = controlType;
		options.ctrl = controlType == ControlType.Tilt ? Control.TiltAuto : Control.SemiAuto;
		SaveOptions();
	}

	public void ChangeAssistState(bool assist)
	{
		options.assist = assist;
		SaveOptions();
	}

	// ColorFxSwitch ve DOFSwitch seçimi yalnızca delegeyle bildirir; kaydı burada tutulur.
	void OnCameraColorChanged(bool active)
	{
		options.colorFx = active;
		SaveOptions();
	}

	void OnCameraDOFChanged(bool active)
	{
		options.dof = active;
		SaveOptions();
	}

	public void SaveCamera(int camIndex)
	{
		options.currentCamInd = camIndex;
		SaveOptions();
	}

	// Cihazın gerçek boyutu ilk açılışta saklanır; en-boy oranı resolution'a yazılır.
	public void SetScreenResolution()
	{
		// Screen.width and height change once OptionsController scales the screen, so the first
		// size kept here stays the reference for every later call.
		if (options.orgScreenSize == null || options.orgScreenSize.Length < 2)
		{
			options.orgScreenSize = new int[] { Screen.width, Screen.height };
			SaveOptions();
		}
		// 1920 by 1080 gives a ratio of about 1.78 for Custom.GetResolution.
		resolution = Custom.GetResolution((float)options.orgScreenSize[0] / options.orgScreenSize[1]);
	}

	#endregion
}
