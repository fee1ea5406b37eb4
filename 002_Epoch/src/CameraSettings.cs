/*
 * Holds the camera anchor points and car body objects for one vehicle. Init fills any of them left
 * unassigned in the inspector by searching the given transform's hierarchy by name. A field is
 * searched only while it is null, so inspector assignments take priority. A bone that is not found
 * leaves its field null and logs a message, except the front view, which is left null silently.
 */
using UnityEngine;

[System.Serializable]
public class CameraSettings
{
	public Transform frontViewPos;
	public Transform smoothFollowPos;
	public Transform backViewPos;
	public Transform cocpitViewPos;
	
	public GameObject interior;
	public GameObject kasa;
	public GameObject staticShadow;

	public void Init(Transform m_transform)
	{
		if(frontViewPos == null)
		{
			frontViewPos = Custom.SearchHierarchyForBone(m_transform, "FrontViewPos", false);
		}
		if(backViewPos == null)
		{
			backViewPos = Custom.SearchHierarchyForBone(m_transform, "BackViewPos", false);
			if (backViewPos == null) 
				Debug.Log("BackViewPos yok");
		}
		if(smoothFollowPos == null)
		{
			smoothFollowPos = Custom.SearchHierarchyForBone(m_transform, "DriverFrontPos", false);
			if(smoothFollowPos == null) 
				Debug.Log("smooth follow pos yok");
		}
		if(cocpitViewPos == null)
		{
			cocpitViewPos = Custom.SearchHierarchyForBone(m_transform, "CocpitCamPos", false);
			if(cocpitViewPos == null)
				Debug.Log("CocpitCamPos yok");
		}
		// The three GameObject fields store the found Transform's gameObject, so a missing bone
		// must be checked before use.
		if(interior == null)
		{
			Transform bone = Custom.SearchHierarchyForBone(m_transform, "Interior", false);
			if(bone == null)
				Debug.Log("Interior yok");
			else 
				interior = bone.gameObject;
		}
		if(kasa == null)
		{
			Transform bone = Custom.SearchHierarchyForBone(m_transform, "Kasa", false);
			if(bone == null)
				Debug.Log("Kasa yok");
			else 
				kasa = bone.gameObject;
		}
		if(staticShadow == null)
		{
			Transform bone = Custom.SearchHierarchyForBone(m_transform, "Static", false);
			if(bone == null)
				Debug.Log("static shado yok");
			else 
				staticShadow = bone.gameObject;
		}
	}
}
