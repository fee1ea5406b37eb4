// Stand-ins for NGUI's TweenAlpha/Color/Fill/Position/Rotation/Scale/Volume (the NGUI plug-in is not available here).
using UnityEngine;

public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;
	UIRect mRect;
	SpriteRenderer mSr;
	Material mMat;
	bool mCached;

	void Cache()
	{
		mCached = true;
		mRect = GetComponent<UIRect>();
		mSr = GetComponent<SpriteRenderer>();
		if (mRect != null || mSr != null) return;
		Renderer ren = GetComponent<Renderer>();
		if (ren != null) mMat = ren.material;
		if (mMat == null) mRect = GetComponentInChildren<UIRect>();
	}

	float value
	{
		get
		{
			if (!mCached) Cache();
			if (mRect != null) return mRect.alpha;
			if (mSr != null) return mSr.color.a;
			return mMat != null ? mMat.color.a : 1f;
		}
		set
		{
			if (!mCached) Cache();
			if (mRect != null) mRect.alpha = value;
			else if (mSr != null) mSr.color = WithAlpha(mSr.color, value);
			else if (mMat != null) mMat.color = WithAlpha(mMat.color, value);
		}
	}

	static Color WithAlpha(Color c, float a)
	{
		c.a = a;
		return c;
	}

	protected override void OnUpdate(float f) => value = Mathf.Lerp(from, to, f);

	public static TweenAlpha Begin(GameObject go, float duration, float alpha, float delay = 0f)
	{
		TweenAlpha t = Begin<TweenAlpha>(go, duration);
		t.delay = delay;
		t.from = t.value;
		t.to = alpha;
		t.EndIfInstant();
		return t;
	}
}

public class TweenColor : UITweener
{
	public Color from = Color.white, to = Color.white;
	UIWidget mWidget;
	SpriteRenderer mSr;
	Material mMat;
	Light mLight;
	bool mCached;

	void Cache()
	{
		mCached = true;
		mWidget = GetComponent<UIWidget>();
		if (mWidget != null) return;
		mSr = GetComponent<SpriteRenderer>();
		if (mSr != null) return;
		Renderer ren = GetComponent<Renderer>();
		if (ren != null) mMat = ren.material;
		else mLight = GetComponent<Light>();
		if (mMat == null && mLight == null) mWidget = GetComponentInChildren<UIWidget>();
	}

	Color value
	{
		get
		{
			if (!mCached) Cache();
			if (mWidget != null) return mWidget.color;
			if (mSr != null) return mSr.color;
			if (mMat != null) return mMat.color;
			return mLight != null ? mLight.color : Color.black;
		}
		set
		{
			if (!mCached) Cache();
			if (mWidget != null) mWidget.color = value;
			else if (mSr != null) mSr.color = value;
			else if (mMat != null) mMat.color = value;
			else if (mLight != null) mLight.color = value;
		}
	}

	protected override void OnUpdate(float f) => value = Color.Lerp(from, to, f);

	public static TweenColor Begin(GameObject go, float duration, Color color)
	{
		TweenColor t = Begin<TweenColor>(go, duration);
		t.from = t.value;
		t.to = color;
		t.EndIfInstant();
		return t;
	}
}

public class TweenFill : UITweener
{
	public float from = 1f, to = 1f;

	UIBasicSprite sprite => GetComponent<UIBasicSprite>();

	protected override void OnUpdate(float f)
	{
		if (sprite != null) sprite.fillAmount = Mathf.Lerp(from, to, f);
	}

	public static TweenFill Begin(GameObject go, float duration, float fill)
	{
		TweenFill t = Begin<TweenFill>(go, duration);
		t.from = t.sprite != null ? t.sprite.fillAmount : 0f;
		t.to = fill;
		t.EndIfInstant();
		return t;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	public bool worldSpace;

	Vector3 value
	{
		get => worldSpace ? transform.position : transform.localPosition;
		set { if (worldSpace) transform.position = value; else transform.localPosition = value; }
	}

	protected override void OnUpdate(float f) => value = Vector3.Lerp(from, to, f);

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition t = Begin<TweenPosition>(go, duration);
		t.from = t.value;
		t.to = pos;
		t.EndIfInstant();
		return t;
	}
}

public class TweenRotation : UITweener
{
	public Vector3 from, to;
	public bool quaternionLerp;

	protected override void OnUpdate(float f)
	{
		transform.localRotation = quaternionLerp ? Quaternion.Slerp(Quaternion.Euler(from), Quaternion.Euler(to), f)
			: Quaternion.Euler(Mathf.Lerp(from.x, to.x, f), Mathf.Lerp(from.y, to.y, f), Mathf.Lerp(from.z, to.z, f));
	}

	public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
	{
		TweenRotation t = Begin<TweenRotation>(go, duration);
		t.from = t.transform.localRotation.eulerAngles;
		t.to = rot.eulerAngles;
		t.EndIfInstant();
		return t;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;

	protected override void OnUpdate(float f) => transform.localScale = Vector3.Lerp(from, to, f);

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale t = Begin<TweenScale>(go, duration);
		t.from = t.transform.localScale;
		t.to = scale;
		t.EndIfInstant();
		return t;
	}
}

public class TweenVolume : UITweener
{
	public float from = 1f, to = 1f;

	protected override void OnUpdate(float f)
	{
		AudioSource a = GetComponent<AudioSource>();
		// This only sets the volume, while NGUI's TweenVolume also keeps the AudioSource enabled
		// only while the volume is above 0.01.
		if (a != null) a.volume = Mathf.Lerp(from, to, f);
	}

	public static TweenVolume Begin(GameObject go, float duration, float targetVolume)
	{
		TweenVolume t = Begin<TweenVolume>(go, duration);
		AudioSource a = go.GetComponent<AudioSource>();
		t.from = a != null ? a.volume : 1f;
		t.to = targetVolume;
		t.EndIfInstant();
		return t;
	}
}
