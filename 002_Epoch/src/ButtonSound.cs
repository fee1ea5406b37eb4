/*
 * In the editor, OnValidate gives every UIButton below this object, inactive ones included, a
 * PlayUISound carrying this clip.
 */
using UnityEngine;

public class ButtonSound : MonoBehaviour {
	
	[SerializeField] private AudioClip clip;
	
	void OnValidate () {
        var btns = GetComponentsInChildren<UIButton>(true); 
		foreach(var btn in btns) {
            var sound = NGUITools.AddMissingComponent<PlayUISound>(btn.gameObject);
			sound.audioClip = clip;
		}
	}
}
