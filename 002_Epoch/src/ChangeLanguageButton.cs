/*
 * Sets the localization language to the serialized value and persists it through GameManager's
 * saved options.
 */
using UnityEngine;

public class ChangeLanguageButton : MonoBehaviour
{
	[SerializeField]
	private string language;

	private void OnClick()
	{
		Localization.language = language;
		GameManager.Instance.options.language = language;
		GameManager.Instance.SaveOptions();
	}
}
