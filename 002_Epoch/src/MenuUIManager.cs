/*
 * Base for the menu manager. It holds the serialized menu panels, collects the window of each
 * MenuTree in the scene at startup, and offers helpers for the back button, the popup title and
 * the sync window. InitUI must run before the title helpers or FindHistoryMenuTree are used.
 */
using System.Collections.Generic;
using UnityEngine;

internal class MenuUIManager : MonoBehaviour
{
	public Cubemap cubemap;

	[SerializeField]
	protected GameObject intro;

	[SerializeField]
	protected GameObject backButton;

	[SerializeField]
	protected GameObject popupHeader;

	[SerializeField]
	protected GameObject mainMenuPanel;

	[SerializeField]
	protected GameObject mainHeader;

	[SerializeField]
	protected GameObject baseBg;

	[SerializeField]
	protected GameObject garagePanel;

	[SerializeField]
	protected GameObject garageObj;

	[SerializeField]
	protected GameObject header;

	[SerializeField]
	protected GameObject syncWindow;

	public GameObject storePanel;

	protected List<MenuWindow> allWindows = new List<MenuWindow>();

	protected GameObject menuTitleObj;

	protected UILabel menuTitleLocalize;

	[HideInInspector]
	public Transform baseBgTransform;

	protected void InitUI()
	{
		baseBgTransform = baseBg.transform;
		menuTitleObj = popupHeader;
		if (menuTitleObj)
		{
			menuTitleLocalize = menuTitleObj.GetComponentInChildren<UILabel>();
		}
		// includeInactive also picks up trees on disabled panels, so allWindows covers every tree
		// under the root.
		MenuTree[] menuTrees = transform.root.GetComponentsInChildren<MenuTree>(includeInactive: true);
		if (menuTrees != null && menuTrees.Length > 0)
		{
			for (int i = 0; i < menuTrees.Length; i++)
			{
				MenuTree menuTree = menuTrees[i];
				allWindows.Add(menuTree.window);
			}
		}
	}

	protected void ShowBackButton(bool show)
	{
		backButton.SetActive(show);
	}

	protected void ShowPopupHeader(bool show)
	{
		if (popupHeader != null)
		{
			popupHeader.SetActive(show);
		}
		if (menuTitleObj != null)
		{
			menuTitleObj.SetActive(show);
		}
	}

	/// <summary>
	/// An empty key hides the title object. Any other key is written to the label as is, without
	/// re-activating the title object.
	/// </summary>
	protected void SetMenuTitle(string localize_key)
	{
		if (string.IsNullOrEmpty(localize_key) && menuTitleObj != null)
		{
			menuTitleObj.SetActive(false);
		}
		else if (menuTitleLocalize != null)
		{
			menuTitleLocalize.text = localize_key;
		}
	}

	public void ShowSyncWindow()
	{
		Debug.Log("+++ MenuUIManager.ShowSyncWindow");
		syncWindow.SetActive(true);
	}

	public void CloseSyncWindow()
	{
		Debug.Log("+++ MenuUIManager.CloseSyncWindow");
		syncWindow.SetActive(false);
	}

	/// <summary>
	/// Relinks each history entry to the tree of a collected window with an equal, non-empty
	/// titleLocalizeKey. This makes history kept on GameManager point at trees in the current
	/// hierarchy.
	/// </summary>
	public void FindHistoryMenuTree()
	{
		for (int i = 0; i < GameManager.menuHistory.Count; i++)
		{
			MenuWindow historyWindow = GameManager.menuHistory[i];
			for (int j = 0; j < allWindows.Count; j++)
			{
				MenuWindow knownWindow = allWindows[j];
				if (!string.IsNullOrEmpty(historyWindow.titleLocalizeKey) && historyWindow.titleLocalizeKey.Equals(knownWindow.titleLocalizeKey))
				{
					historyWindow.menuTree = knownWindow.menuTree;
				}
			}
		}
	}
}
