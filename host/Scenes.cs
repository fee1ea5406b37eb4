// The scenes in build order, each built from the game's own components as the editor had set them.
using UnityEngine;
using UnityEngine.SceneManagement;
using static Host.Build;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>
		/// Cached across scene builds: Menu fetches the GameManager prefab only the first time, and
		/// Track in the same partial class reuses it through the same check.
		/// </summary>
		static GameObject gameManager;

		/// <summary>
		/// Each scene gets a build index, a name and the method that builds its objects: Loading at
		/// 0, Menu at 1, then the tracks from 2 on, the mode scenes, and Debug at 99.
		/// </summary>
		public static void Register()
		{
			SceneManager.Register(0, "Loading", Loading);
			SceneManager.Register(1, "Menu", Menu);
			RegisterTracks();
			RegisterModeScenes();
			SceneManager.Register(99, "Debug", DebugScene.Build);
		}

		static void Loading()
		{
			GameObject go = Obj("Loading", Obj("UI Root"));
			Add<UILabel>(go);
			Add<FakeLoading>(go);
		}

		static void Menu()
		{
			// The Unity bool check on an object is also false for a destroyed object, so a lost
			// prefab is fetched again.
			if (!gameManager)
				gameManager = Data.GameManagerPrefab();
			// Script execution order: ManagerInit wakes first, as the menu scripts need GameManager.
			Add<ManagerInit>(Obj("ManagerInit"), "prefab", gameManager, "defaultMode", "");

			GameObject root = Obj("UI Root");
			// Added by type name and kept as a MonoBehaviour, so EventDelegates and the closing
			// Set can target it.
			MonoBehaviour menu = (MonoBehaviour)Add(root, "MenuManager");
			// The background texture goes to Garage and later to MenuManager as baseBg.
			GameObject bg = Add<UITexture>(Obj("Background", root)).gameObject;

			GameObject wallet = Obj("Wallet", root);
			Add<FinanceMoney>(Label("Money", wallet, "").gameObject);
			Add<FinanceGold>(Label("Gold", wallet, "").gameObject);
			GameObject back = Button("Back", root, "BACK", false);
			Add<MenuGoBackButton>(back);
			// The shared header: every non-popup window puts its title label under it.
			GameObject header = Obj("Header", root, false);

			// Active at start, so MenuUIManager.InitUI finds its title label.
			GameObject popupHeader = Obj("PopupHeader", root);
			Label("Title", popupHeader, "");

			// Only the main menu passes a separate title, so its label reads "RALLY RACER"; every
			// other window's label shows its key.
			MenuTree main = Window("MainMenu", root, header, "Main Menu", "RALLY RACER");
			MenuTree modes = Window("Modes", root, header, "SELECT MODE");
			MenuTree achievements = Window("Achievements", root, header, "ACHIEVEMENTS");
			MenuTree challenges = Window("Challenges", root, header, "CHALLENGES");
			// As a popup, Options gets popupHeader itself as its header and is not animated.
			MenuTree options = Window("Options", root, popupHeader, "OPTIONS", null, true);
			Add<OptionsController>(options.gameObject);
			Add<ClosePopupButton>(Button("Close", options.gameObject, "X"));
			OptionsControls(options.gameObject);
			// Garage must fill at least two entries of window.objsToActive, since the closing Set
			// reads [0] and [1].
			WindowUI garage = Garage(root, bg, modes);
			MenuTree tracks = Tracks(root, header, garage);
			Add<CreateModeNodes>(modes.gameObject);
			Add<MenuButton>(Node("PlayButton", main, "PLAY"), "windowUI", modes);
			// The method is named as a string, so renaming GoToGarage in MenuManager is not caught
			// at compile time.
			Add<UIButton>(Node("GarageButton", main, "GARAGE")).onClick.Add(new EventDelegate(menu, "GoToGarage"));
			Add<MenuButton>(Node("AchievementsButton", main, "ACHIEVEMENTS"), "windowUI", achievements);
			// Unlike the other nodes, Challenges also selects the "Challenge" mode as it opens its
			// window.
			Add<SelectGameModeButton>(Node("ChallengesButton", main, "CHALLENGES"), "windowUI", challenges, "mode", "Challenge");
			Add<MenuButton>(Node("OptionsButton", main, "OPTIONS"), "windowUI", options);
			// Store adds more main-menu nodes and sets storePanel on the menu.
			Store(root, menu, main, header);
			Leaderboards(root, header, main);

			// Reads the modes from the prefab's GameManager, not from GameManager.Instance.
			foreach (ModeObj mode in gameManager.GetComponent<GameManager>().modeDB.allModes.modes)
			{
				GameObject node = Node(mode.modeCore.title, modes, "");
				// The title is the caption label that Button made, found even while inactive.
				Add<ModeNode>(node, "modeObj", mode, "title", node.GetComponentInChildren<UILabel>(true), "windowUI", tracks);
			}

			// The prefab that CreateNodeList copies; its Content starts inactive.
			GameObject achievementNode = EngineLoop.CreatePrefab("AchievementNode");
			Add<CreatedListNode>(achievementNode);
			GameObject content = Obj("Content", achievementNode, false);
			Add<UIWidget>(content);
			Add<AchievementNode>(content, "icon", Sprite("Icon", content), "title", Label("Title", content, ""),
				"description", Label("Description", content, ""), "lockedIcon", Sprite("Locked", content).gameObject, "completedIcon", Sprite("Completed", content).gameObject);
			Obj("Grid", achievements.gameObject).AddComponent<UIGrid>();
			// Achievement nodes are built into the Grid above, with reCreate set.
			Add<CreateNodeList>(achievements.gameObject, "prefab", achievementNode, "nodeType", CreateNodeList.NodeType.Achievements, "reCreate", true);

			// Set last, once every window it points to exists.
			Set(menu, "backButton", back, "popupHeader", popupHeader, "mainMenuPanel", main.gameObject, "mainHeader", main.window.header,
				"baseBg", bg, "header", header, "garagePanel", garage.window.objsToActive[0], "garageObj", garage.window.objsToActive[1]);
			TopMessage(root);
		}

		// A menu window: MenuTree + UIPanel, with its title label in the shared header; a popup (not animated) has the popup header.
		static MenuTree Window(string name, GameObject root, GameObject header, string key, string title = null, bool popup = false)
		{
			GameObject go = Obj(name, root, false);
			Add<UIPanel>(go);
			MenuTree tree = Add<MenuTree>(go, "shouldAnimate", !popup);
			tree.window = new MenuWindow { menuTree = tree, titleLocalizeKey = key, isPopup = popup, popupClose = popup,
				header = popup ? header : Label(name + "Title", header, title ?? key, false).gameObject };
			return tree;
		}

		// A button: a sprite with UIButton and a caption.
		static GameObject Button(string name, GameObject parent, string caption, bool active = true)
		{
			GameObject go = Sprite(name, parent, active).gameObject;
			Add<UIButton>(go);
			// The caption child is always named "Label", the name ModeNode's title lookup relies
			// on.
			Label("Label", go, caption);
			return go;
		}

		// A button inside a window, animated by its MenuTree.
		static GameObject Node(string name, MenuTree window, string caption)
		{
			GameObject go = Button(name, window.gameObject, caption);
			// MenuNode lets the window's MenuTree animate the button.
			Add<MenuNode>(go);
			return go;
		}
	}
}
