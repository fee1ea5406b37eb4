/*
 * Steps the screen resolution through OptionsController. Each button handles one direction and
 * greys itself out at its end of the range, where its clicks do nothing.
 */
using UnityEngine;

public class ChangeResolutionButton : MonoBehaviour
{
	private enum ButtonActionType
	{
		Prev,
		Next
	}

	[SerializeField]
	private ButtonActionType buttonAction;

	private UIButton m_button;

	private Color normalColor;

	public bool isActive = true;

	private UIButton button
	{
		get
		{
			if (m_button == null)
			{
				m_button = GetComponent<UIButton>();
				normalColor = Color.white;
			}
			return m_button;
		}
	}

	private void OnEnable()
	{
		CheckButton();
	}

	private void OnClick()
	{
		if (isActive)
		{
			if (buttonAction == ButtonActionType.Next)
			{
				OptionsController.Instance.NextResolution();
			}
			else
			{
				OptionsController.Instance.PrevResolution();
			}
		}
	}

	/// <summary>
	/// Next stays live while currentResolution is below resolutionCount - 1, and Prev while it is
	/// above 0. With 3 resolutions and current 0, Prev turns off and Next stays on. It returns
	/// early when OptionsController has no instance yet.
	/// </summary>
	public void CheckButton()
	{
		if (OptionsController.Instance == null)
		{
			return;
		}
		if (buttonAction == ButtonActionType.Next)
		{
			isActive = (OptionsController.Instance.currentResolution < OptionsController.Instance.resolutionCount - 1);
		}
		else
		{
			isActive = (OptionsController.Instance.currentResolution > 0);
		}
		if (isActive)
		{
			button.defaultColor = normalColor;
			button.ResetDefaultColor();
		}
		else
		{
			button.defaultColor = button.disabledColor;
		}
	}
}
