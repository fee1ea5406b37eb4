// Stand-ins for NGUI's UIWidgetContainer, UIButtonColor and UIButton (the NGUI plug-in is not available here).
using System.Collections.Generic;
using UnityEngine;

public class UIWidgetContainer : MonoBehaviour { }

public class UIButtonColor : UIWidgetContainer
{
	protected enum State { Normal, Pressed, Disabled }

	public GameObject tweenTarget;
	public Color hover = new Color(0.88f, 0.78f, 0.59f, 1f);
	public Color pressed = new Color(0.72f, 0.64f, 0.48f, 1f);
	public Color disabledColor = Color.grey;
	Color mStart, mDefault;
	bool mInit;
	State mState;

	UIWidget Target
	{
		get
		{
			GameObject go = tweenTarget != null ? tweenTarget : gameObject;
			return go.GetComponent<UIWidget>();
		}
	}

	void Init()
	{
		if (mInit) return;
		mInit = true;
		UIWidget w = Target;
		mStart = mDefault = w != null ? w.color : Color.white;
	}

	public Color defaultColor
	{
		get
		{
			Init();
			return mDefault;
		}
		set
		{
			Init();
			mDefault = value;
			SetState(mState);
		}
	}

	public void ResetDefaultColor() => defaultColor = mStart;

	protected void SetState(State state)
	{
		Init();
		mState = state;
		UIWidget w = Target;
		// The color is set at once, while NGUI's UIButtonColor tweens to it over its duration.
		if (w != null) w.color = state == State.Pressed ? pressed : state == State.Disabled ? disabledColor : mDefault;
	}

	protected virtual void OnPress(bool isPressed)
	{
		if (isEnabled) SetState(isPressed ? State.Pressed : State.Normal);
	}

	public virtual bool isEnabled
	{
		get => enabled;
		set => enabled = value;
	}
}

public class UIButton : UIButtonColor
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
	bool mCollider = true;

	// Stands for the button's collider: a disabled button receives no touches (see UICamera.Tap).
	internal bool takesTouches => mCollider;

	public override bool isEnabled
	{
		get => enabled && mCollider;
		set
		{
			mCollider = value;
			SetState(value ? State.Normal : State.Disabled);
		}
	}

	protected virtual void OnClick()
	{
		if (isEnabled) EventDelegate.Execute(onClick);
	}
}
