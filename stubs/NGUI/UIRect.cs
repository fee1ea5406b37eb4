// Stand-in for NGUI's UIRect (the NGUI plug-in is not available here).
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }
	public GameObject cachedGameObject => gameObject;
	public Transform cachedTransform => transform;
}
