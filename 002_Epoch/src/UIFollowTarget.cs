/*
 * Moves a UI element to track a bone on the player, found by targetName, by projecting its world
 * position through the game camera into the UI camera. Following happens only with camera index 0
 * and the back camera off, or when the managers are missing; otherwise the element sits at
 * fixedPos when one is set. When not following, children show only while the target is inside the
 * game camera's view, and hideObj hides them always. The position eases toward the projected point
 * and then toward whole-pixel local coordinates.
 */
using UnityEngine;
 
/// <summary>
/// Attaching this script to an object will make the specified target follow the object's position, parented to the target.
/// </summary>

[AddComponentMenu("NGUI/Examples/Follow Target")]
public class UIFollowTarget : MonoBehaviour
{
	/// <summary>
	/// Target that will be followed.
	/// </summary>
	
	[HideInInspector]
	public Transform target;

	[SerializeField] Transform fixedPos;

	[SerializeField]
	private string targetName;
	
	public bool hideObj;
	
	/// <summary>
	/// Game camera looking into the world.
	/// </summary>

	[SerializeField] Camera mGameCamera;
	
	/// <summary>
	/// UI camera looking at the UI.
	/// </summary>

	[SerializeField] Camera mUICamera;
	
	[SerializeField] float followDamp = 2f;

	bool mIsVisible = false;

	Transform m_trans;
	Transform m_transform
	{
		get 
		{
			if (m_trans == null)
			{
				m_trans = transform;
			}
			return m_trans;
		}
	}


	bool followPlayer
	{
		get
		{
			// Returns true when the managers are missing, so the element follows the player by
			// default.
			if (GameManager.Instance == null || CachedComponents.Instance == null)
			{ 
				return true;
			}
			return GameManager.Instance.options.currentCamInd == 0 && !CachedComponents.Instance.vehicleCameraController.isBackCameraActive;
		}
	}

	void Start ()
	{
		if (followPlayer)
		{
			GameObject player = GameObject.FindGameObjectWithTag("Player");
			if (player == null)
			{
				// Without a Player-tagged object, the component switches itself off.
				enabled = false;
				return;
			}

			// The bone is searched under CachedComponents' player transform.
			target = Custom.SearchHierarchyForBone(CachedComponents.Instance.playerTransform, targetName);
			if (target != null)
			{
				SetTarget(target);
			}
			else Debug.LogError("Expected to have 'target' set to a valid transform", this);
		}
		else if(fixedPos != null)
		{
			m_transform.localPosition = fixedPos.localPosition;	
		}
	}

	public void SetTarget (Transform _target)
	{
		target = _target;
		// Replaces the inspector cameras with the ones found for the target's layer and for this
		// object's layer.
		mGameCamera = NGUITools.FindCameraForLayer(target.gameObject.layer);
		mUICamera = NGUITools.FindCameraForLayer(gameObject.layer);
	}
	
	public void SetVisible (bool val)
	{
		mIsVisible = val;

		// Runs every frame, so every child is set active or inactive each Update.
		for (int i = 0, imax = m_transform.childCount; i < imax; ++i)
			NGUITools.SetActive(m_transform.GetChild(i).gameObject, val);
	}
	
	void Update ()
	{
		
		if (!enabled)
			return;
		
		// Without a target, a fixedPos keeps the element at that position.
		if (target == null && fixedPos != null)
		{	
			m_transform.localPosition = fixedPos.localPosition;	
			return;
		}
		
		if (!followPlayer && fixedPos != null)
		{
			m_transform.localPosition = fixedPos.localPosition;	
			return;
		}
		
		if (target == null)
			return;
		
		Vector3 pos = mGameCamera.WorldToViewportPoint(target.position);
		bool visible = true;
		
		
		// While following the player the element always counts as visible; otherwise the target
		// must be in front of the camera (z > 0), with x and y strictly between 0 and 1.
		if (!followPlayer)
			visible = pos.z > 0f && pos.x > 0f && pos.x < 1f && pos.y > 0f && pos.y < 1f;
		
		bool show = hideObj ? false : visible;
		
		SetVisible(show);


		if (show)
		{
			// Update the position
			Vector3 worldPos = mUICamera.ViewportToWorldPoint(pos);
			// With followDamp 2 at 60 fps, the element closes about 3.3% of the gap each frame.
			m_transform.position = Vector3.Lerp(m_transform.position, worldPos, Time.deltaTime * followDamp);

			// Round the position to the nearest pixel
			pos = m_transform.localPosition;
			pos.x = Mathf.RoundToInt(pos.x);
			pos.y = Mathf.RoundToInt(pos.y);
			pos.z = 0f;
			
			// Eases toward the rounded pixel position at half the follow rate.
			m_transform.localPosition = Vector3.Lerp(m_transform.localPosition, pos, Time.deltaTime * followDamp * 0.5f);
		}
	}
}
