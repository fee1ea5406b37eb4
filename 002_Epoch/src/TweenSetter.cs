/*
 * Sets text on every child UILabel and common timing on every child VOTweener, in edit mode as
 * well. Cache collects the children once, and every public method calls it first, so components
 * added afterwards are not seen. On enable, a non-empty defaultText is applied, as a localization
 * key or as literal text depending on localize.
 */
using UnityEngine;

[ExecuteInEditMode]
public class TweenSetter : MonoBehaviour {
	
	public string defaultText = string.Empty;
	public bool localize = false;
	
	bool m_Cached = false;
	UILabel[] labels;
	VOTweener[] tweens;
	
	void Cache()
	{
		if (m_Cached) return;
		m_Cached = true;
		
		labels = transform.GetComponentsInChildren<UILabel>();
		tweens = transform.GetComponentsInChildren<VOTweener>();
	}
	
	void OnEnable(){
		Cache();
		if(!string.IsNullOrEmpty(defaultText)){
			if(localize){
				SetLocalize(defaultText);
			} else {
				SetText(defaultText);
			}
		}
	}
	
	public void SetText(string text, int fontSize = 0)
	{
		Cache();

		for (int i = 0; i < labels.Length; i++)
		{
			UILabel label = labels[i];
			label.text = text;

			// A fontSize of 0 or below keeps each label's own size.
			if(fontSize > 0)
				label.fontSize = fontSize;
		}
	}
	
	public void SetLocalize(string localizeKey, string[] replacements = null){
		Cache();
		for (int i = 0; i < labels.Length; i++)
		{
			UILabel label = labels[i];
			// Every label receives the same localized string.
			label.text = Custom.GetLocalizeStr(localizeKey, replacements);
		}
	}
	
	/// <summary>
	/// The new values are only copied into the tweeners; they take effect the next time a tween
	/// starts or the object is enabled.
	/// </summary>
	public void SetAllProperties(float duration, float delay, bool manual){
		Cache();
		for (int i = 0; i < tweens.Length; i++)
		{
			VOTweener tween = tweens[i];
			tween.SetCommonValues(duration, delay, manual);
		}
	}
}
