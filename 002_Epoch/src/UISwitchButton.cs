using UnityEngine;

// On/off switch of the options: OnClick flips active, SetState shows it.
public class UISwitchButton : MonoBehaviour
{
	[SerializeField] private GameObject onObj;
	[SerializeField] private GameObject offObj;

	protected bool active;
	protected int sign = 1;

	public virtual void OnClick()
	{
		active = !active;
		SetState();
	}

	public void SetState()
	{
		if (onObj != null) onObj.SetActive(active);
		if (offObj != null) offObj.SetActive(!active);
	}
}
