/*
 * Drives menu navigation over the history stack in GameManager.menuHistory. Every move goes
 * through OnMenuButtonClicked, which hides the current top window with GoBack and then opens the
 * new one with OpenMenuWindow, pushing it onto the history. GoBack(true) pops the top entry and
 * reopens the one below it. Windows with a MenuTree step the background scale up on forward moves
 * and down on history moves, while tree-less windows reset it to one.
 */
using System.Collections.Generic;
using UnityEngine;

internal class MenuManager : MenuUIManager
{
	public static MenuManager Instance;

	private MenuNode lastClickedNode;

	public bool syncProfileButtonClicked;

	public bool recoverProfileButtonClicked;

	private Vector3 lastBgScale = Vector3.one;

	private Vector3 toBgScale = Vector3.one;

	public static bool resolutionSetted = false;

	private bool forceBgAnimateFwd;

	/// <summary>
	/// InitUI runs first because later steps use its panels and collected windows. resolutionSetted
	/// is static, so the screen resolution is applied only on the first Awake in the process, not
	/// on every reload of the menu scene.
	/// </summary>
	private void Awake()
	{
		InitUI();
		Time.timeScale = 1f;
		Instance = this;
		if (!resolutionSetted)
		{
			GameManager.Instance.SetScreenResolution();
			resolutionSetted = true;
		}
		GameManager.Instance.Reset();
		ShowMainScreen();
	}

	private void ShowLatestScreen()
	{
		if (GameManager.menuHistory == null || GameManager.menuHistory.Count == 0)
		{
			ShowMainScreen();
			return;
		}
		FindHistoryMenuTree();
		MenuWindow window = GameManager.menuHistory[GameManager.menuHistory.Count - 1];
		OpenMenuWindow(window, fromHistory: true);
	}

	private void ShowHideMenuObjs(GameObject[] objs, bool show)
	{
		if (objs != null && objs.Length != 0)
		{
			for (int i = 0; i < objs.Length; i++)
			{
				if (objs[i] != null)
				{
					objs[i].SetActive(show);
				}
			}
		}
	}

	private void OpenMenuWindow(MenuWindow _window, bool fromHistory = false)
	{
		// A window with neither a tree nor objects to show has nothing to open, so the main screen
		// is shown instead.
		if (_window.menuTree == null && (_window.objsToActive == null || _window.objsToActive.Length == 0))
		{
			ShowMainScreen();
			return;
		}
		if (_window.isPopup)
		{
			SetMenuTitle(_window.titleLocalizeKey);
		}
		if (_window.menuTree != null)
		{
			_window.menuTree.Open(fromHistory, lastClickedNode);
			AnimateBg(fromHistory);
			if (_window.header)
			{
				header.SetActive(true);
				_window.header.SetActive(true);
			}
		}
		else
		{
			// Resets the background to scale one and sets forceBgAnimateFwd, so the next tree
			// window keeps lastBgScale instead of stepping it.
			forceBgAnimateFwd = true;
			ResetBg();
		}
		// The window is pushed only when its tree differs from the current top's, so reopening
		// from history does not stack a duplicate. With an empty history it is compared against a
		// fresh MenuWindow.
		MenuWindow menuWindow = new MenuWindow();
		if (GameManager.menuHistory.Count > 0)
		{
			menuWindow = GameManager.menuHistory[GameManager.menuHistory.Count - 1];
		}
		if (menuWindow.menuTree != _window.menuTree)
		{
			GameManager.menuHistory.Add(_window);
		}
		ShowBackButton(!_window.isPopup && GameManager.menuHistory.Count > 1);
		ShowHideMenuObjs(_window.objsToDeactive, show: false);
		ShowHideMenuObjs(_window.objsToActive, show: true);
	}

	/// <summary>
	/// Logs the title through FirebaseManager and ignores any failure. It then stores the node that
	/// the trees' Open and Close receive, and hides the current top without popping it before the
	/// new window opens.
	/// </summary>
	public void OnMenuButtonClicked(MenuWindow _window, MenuNode _node)
	{
		try
		{
			FirebaseManager.Instance.LogScreen(_window.titleLocalizeKey);
		}
		catch
		{
		}
		lastClickedNode = _node;
		GoBack();
		OpenMenuWindow(_window);
	}

	/// <summary>
	/// Hides the top window by closing its tree if active, hiding its header, restoring the objects
	/// it deactivated and hiding those it activated. Only with removeFromHistory is the entry
	/// popped. A popped popup flagged popupClose then clears the history and goes to the main
	/// screen. Otherwise the new top is reopened, and an empty history clears lastClickedNode and
	/// hides the back button.
	/// </summary>
	public void GoBack(bool removeFromHistory = false)
	{
		try
		{
			TopMsgUI.Instance.Hide();
		}
		catch
		{
		}
		if (GameManager.menuHistory == null || GameManager.menuHistory.Count == 0)
		{
			return;
		}
		MenuWindow menuWindow = GameManager.menuHistory[GameManager.menuHistory.Count - 1];
		if (menuWindow.menuTree == null && menuWindow.objsToActive != null && menuWindow.objsToActive.Length == 0)
		{
			return;
		}
		if (menuWindow.menuTree != null && menuWindow.menuTree.gameObject.activeSelf)
		{
			menuWindow.menuTree.Close(removeFromHistory, lastClickedNode);
		}
		if (menuWindow.header)
		{
			menuWindow.header.SetActive(false);
			header.SetActive(false);
		}
		ShowHideMenuObjs(menuWindow.objsToDeactive, show: true);
		ShowHideMenuObjs(menuWindow.objsToActive, show: false);
		if (removeFromHistory)
		{
			GameManager.menuHistory.RemoveAt(GameManager.menuHistory.Count - 1);
			if (menuWindow.isPopup && menuWindow.popupClose)
			{
				GameManager.menuHistory = new List<MenuWindow>();
				ShowMainScreen();
			}
			else if (GameManager.menuHistory.Count > 0)
			{
				MenuWindow window = GameManager.menuHistory[GameManager.menuHistory.Count - 1];
				OpenMenuWindow(window, fromHistory: true);
			}
			else
			{
				lastClickedNode = null;
				ShowBackButton(show: false);
			}
		}
	}

	/// <summary>
	/// Closes the banner and requests a delayed full-screen ad first. When direct is false and
	/// isRaced is false, the main menu window is pushed before an intro window that shows intro and
	/// hides mainMenuPanel, so popping the intro reopens the main menu.
	/// </summary>
	public void ShowMainScreen(bool direct = true)
	{
		Debug.Log("+++ MenuManager.ShowMainScreen");
		Adunion4Unity.Instance.CloseBanner();
		AdVedioCallBack.Instance.ShowDelayFullScreen("15");
		MenuWindow menuWindow = new MenuWindow();
		menuWindow.menuTree = mainMenuPanel.GetComponent<MenuTree>();
		menuWindow.isPopup = false;
		menuWindow.header = mainHeader;
		menuWindow.titleLocalizeKey = "Main Menu";
		if (!direct && !GameManager.isRaced)
		{
			GameManager.menuHistory.Add(menuWindow);
			MenuWindow introWindow = new MenuWindow();
			introWindow.objsToActive = new GameObject[1]
			{
				intro
			};
			introWindow.objsToDeactive = new GameObject[1]
			{
				mainMenuPanel
			};
			introWindow.isPopup = false;
			introWindow.titleLocalizeKey = "intro";
			OnMenuButtonClicked(introWindow, null);
			ResetBg();
			lastBgScale = Vector3.one;
		}
		else
		{
			OnMenuButtonClicked(menuWindow, null);
			ResetBg();
			lastBgScale = Vector3.one;
		}
	}

	public void GoToStoreFree()
	{
		MenuWindow window = storePanel.GetComponent<MenuTree>().window;
		OnMenuButtonClicked(window, null);
		storePanel.GetComponent<StoreUIManager>().GoToFrees();
	}

	public void GoToGarage()
	{
		MenuWindow menuWindow = new MenuWindow();
		menuWindow.objsToActive = new GameObject[2]
		{
			garagePanel,
			garageObj
		};
		menuWindow.objsToDeactive = new GameObject[1]
		{
			baseBg
		};
		menuWindow.isPopup = false;
		menuWindow.titleLocalizeKey = "GARAGE";
		OnMenuButtonClicked(menuWindow, null);
	}

	/// <summary>
	/// Clicks every SelectGameModeButton whose mode is "Challenge". FindObjectsOfType only returns
	/// active objects, so inactive buttons are skipped.
	/// </summary>
	public void GoToChallenges()
	{
		SelectGameModeButton[] gameModeButtons = Object.FindObjectsOfType<SelectGameModeButton>();
		if (gameModeButtons != null && gameModeButtons.Length > 0)
		{
			for (int i = 0; i < gameModeButtons.Length; i++)
			{
				SelectGameModeButton selectGameModeButton = gameModeButtons[i];
				if (selectGameModeButton.mode == "Challenge")
				{
					selectGameModeButton.OnClick();
				}
			}
		}
	}

	/// <summary>
	/// Forward moves add 0.15 to lastBgScale and history moves subtract it, with x clamped to 1 to
	/// 1.3. From 1 the steps go 1.15, 1.3, then 1.45 clamps to 1.3. Going back from 1.3 gives 1.15.
	/// The result is tweened over 0.4 seconds.
	/// </summary>
	private void AnimateBg(bool fromHistory)
	{
		if (forceBgAnimateFwd)
		{
			forceBgAnimateFwd = false;
			toBgScale = lastBgScale;
		}
		else if (!fromHistory)
		{
			toBgScale = new Vector3(lastBgScale.x + 0.15f, lastBgScale.y + 0.15f, lastBgScale.z + 0.15f);
		}
		else
		{
			toBgScale = new Vector3(lastBgScale.x - 0.15f, lastBgScale.y - 0.15f, lastBgScale.z - 0.15f);
		}
		Vector3 clampedScale = toBgScale;
		clampedScale.x = Mathf.Clamp(clampedScale.x, 1f, 1.3f);
		clampedScale.y = Mathf.Clamp(clampedScale.x, 1f, 1.3f);
		clampedScale.z = Mathf.Clamp(clampedScale.x, 1f, 1.3f);
		toBgScale = clampedScale;
		lastBgScale = toBgScale;
		TweenScale.Begin(baseBg, 0.4f, toBgScale);
	}

	/// <summary>
	/// Tweens to scale one but leaves lastBgScale alone. ShowMainScreen resets it itself.
	/// </summary>
	private void ResetBg()
	{
		toBgScale = Vector3.one;
		TweenScale.Begin(baseBg, 0.4f, toBgScale);
	}
}
