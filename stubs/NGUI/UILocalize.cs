// Stand-in for NGUI's UILocalize (the NGUI plug-in is not available here); with no dictionary, a key is its own text.
using UnityEngine;

public class UILocalize : MonoBehaviour
{
	public string key;

	void OnEnable()
	{
		UILabel label = GetComponent<UILabel>();
		if (label != null && !string.IsNullOrEmpty(key)) label.text = key;
	}
}
