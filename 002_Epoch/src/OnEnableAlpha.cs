/*
 * Fades the NGUI panel, sprite and widget on this object from fromAlpha to toAlpha each time it is
 * enabled, unless manual is set. FadeOut can fade it back and deactivate it later. Alpha returns
 * to fromAlpha on both enable and disable, so every appearance starts from the same value. The
 * fade-out and the hiding run on Invoke timers called by name.
 */
using UnityEngine;

public class OnEnableAlpha : MonoBehaviour {

	[SerializeField] bool manual;
	[SerializeField] float duration = 1f;
	[SerializeField] float delay;
	[SerializeField] bool hideOnFinished;
	[SerializeField] float fromAlpha;
	[SerializeField] float toAlpha = 1f;

	UIPanel panel;
	UISprite sprite;
    UIWidget widget;

	float fadeOutDuration;

	string hideFunc = "Hide";
	string fadeOut = "FadeMeOut";

	void Awake(){
		panel = GetComponent<UIPanel>();
		sprite = GetComponent<UISprite>();
        widget = GetComponent<UIWidget>();
	}

	void OnEnable () {
        fadeOutDuration = duration;

        // Calls OnDisable only to reuse its reset to fromAlpha.
        OnDisable();

        if (!manual)
			Tween();
	}

	void OnDisable () {
		if(panel != null)
			panel.alpha = fromAlpha;
		
		if(sprite != null)
			sprite.alpha = fromAlpha;

		if(widget != null)
			widget.alpha = fromAlpha;

	}

    /// <summary>
    /// A newDuration of 0 means the inspector duration. The hide comes 0.3 s after the fade should
    /// end: duration 1 and delay 0.5 deactivate the object at 1.8 s.
    /// </summary>
    public void FadeOut(bool hide = true, float delay = 0f, float newDuration = 0f)
    {
        if (newDuration == 0f)
            newDuration = duration;

        fadeOutDuration = newDuration;

        // Cancelling both pending calls first lets a repeated FadeOut restart its timers instead
        // of stacking them.
        CancelInvoke(hideFunc);
        if (hide)
            Invoke(hideFunc, fadeOutDuration + delay + 0.3f);

        CancelInvoke(fadeOut);
        Invoke(fadeOut, delay);

    }

    void FadeMeOut()
    {
        // The fade runs toward fromAlpha over fadeOutDuration, which the latest FadeOut or
        // OnEnable set.
        TweenAlpha.Begin(gameObject, fadeOutDuration, fromAlpha, 0f);
    }

    void Hide(){
		gameObject.SetActive(false);
	}
	
	public void Tween () {
		TweenAlpha tweener = TweenAlpha.Begin (gameObject,duration, toAlpha, 0f);
		tweener.delay = delay;

		// Uses the same 0.3 s margin as FadeOut, counted after the fade-in's delay and duration.
		if(hideOnFinished)
			Invoke(hideFunc, delay + duration + 0.3f);
	}
}
