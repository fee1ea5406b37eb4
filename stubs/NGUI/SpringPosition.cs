// Stand-ins for NGUI's SpringPosition and SpringPanel (the NGUI plug-in is not available here): ease localPosition to a target.
using UnityEngine;

public class SpringPosition : MonoBehaviour
{
	public Vector3 target;
	public float strength = 10f;
	public bool ignoreTimeScale;

	public static SpringPosition Begin(GameObject go, Vector3 pos, float strength)
	{
		return Begin<SpringPosition>(go, pos, strength, false);
	}

	protected static T Begin<T>(GameObject go, Vector3 pos, float strength, bool ignoreTimeScale) where T : SpringPosition
	{
		T sp = go.GetComponent<T>();
		if (sp == null) sp = go.AddComponent<T>();
		sp.target = pos;
		sp.strength = strength;
		sp.ignoreTimeScale = ignoreTimeScale;
		sp.enabled = true;
		return sp;
	}

	protected void Update()
	{
		float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		Vector3 p = Vector3.Lerp(transform.localPosition, target, 1f - System.MathF.Exp(-strength * dt));
		// This snaps and stops within 0.1 units of the target, while NGUI's threshold scales with
		// the starting distance.
		if ((p - target).sqrMagnitude < 0.01f)
		{
			p = target;
			enabled = false;
		}
		transform.localPosition = p;
	}
}

public class SpringPanel : SpringPosition
{
	public static new SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		return Begin<SpringPanel>(go, pos, strength, true);
	}
}
