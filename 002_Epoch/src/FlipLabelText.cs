/*
 * On enable, shows the localized first entry of texts on the label and, if that entry is not
 * empty, starts Flip. Flip pauses 2 seconds before each later entry, squeezes the object to a
 * tenth of its width, swaps in the next localized text and scales back out. After the last entry
 * it calls AudioController.Instance.Flip(true), even when texts holds only one entry.
 */
using UnityEngine;
using System.Collections;

public class FlipLabelText : MonoBehaviour {

	[SerializeField] UILabel label;
	[SerializeField] string[] texts = new string[2];
	
	Vector3 toScale = new Vector3(0.1f, 1f, 1f);

	void OnEnable () {
		// Resetting the scale on enable and on disable keeps a flip cut short mid-squeeze from
		// leaving the label narrow on its next appearance.
		transform.localScale = Vector3.one;
		StopCoroutine(Flip());
		if(texts.Length > 0 && !string.IsNullOrEmpty(texts[0])){
			label.text = Custom.GetLocalizeStr(texts [0], string.Empty);
			StartCoroutine(Flip());
		}
	}

	IEnumerator Flip ()
	{
		for (int i = 1; i < texts.Length; i++) {
			yield return Yielders.Get(2f);
			TweenScale.Begin (gameObject, 0.2f, toScale);
			// This wait matches the 0.2 s squeeze, so the text changes while the label is at its
			// narrowest.
			yield return Yielders.Get(0.2f);
			label.text = Custom.GetLocalizeStr(texts [i], string.Empty);
			TweenScale.Begin (gameObject, 0.2f, Vector3.one);
		}
		
		AudioController.Instance.Flip(true);
	}

	void OnDisable(){
		transform.localScale = Vector3.one;
	}

}
