/*
 * A menu button bound to a ModeObj. On enable it shows the mode's title and adopts the window of a
 * MenuTree on the same object. When objToActive is set, it narrows that window's objsToActive to
 * that one object.
 */
using UnityEngine;

public class ModeNode : MenuButton
{
	[SerializeField]
	private ModeObj modeObj;

	[SerializeField]
	private UILabel title;

	[SerializeField]
	private GameObject objToActive;

	[SerializeField]
	private UILabel[] detailLables;

	private ModeCore modeSetting;

	public override void Awake()
	{
		base.Awake();
	}

	public override void OnEnable()
	{
		base.OnEnable();
		Set(modeObj);
	}

	/// <summary>
	/// The mode is created in GameManager before the base click handling runs.
	/// </summary>
	public override void OnClick()
	{
		GameManager.Instance.CreateMode(modeSetting);
		base.OnClick();
	}

	public void Set(ModeObj _modeObj)
	{
		modeObj = _modeObj;
		modeSetting = modeObj.modeCore;
		title.text = modeSetting.title;
		MenuTree menuTree = GetComponent<MenuTree>();
		if (menuTree)
		{
			window = menuTree.window;
		}
		if (objToActive)
		{
			window.objsToActive = new GameObject[1]
			{
				objToActive
			};
		}
		FillDetails();
	}

	private void FillDetails()
	{
	}
}
