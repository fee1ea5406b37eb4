/*
 * Applies paint to a car. Awake takes the shared material of the "kasa" body mesh and collects
 * every child MeshRenderer using it, plus the glass renderer. SetObj sets dust and far values and
 * an environment cubemap on that material, puts the cubemap on the glass material, and assigns the
 * material to every collected renderer. SetStyle and SetColor swap in a new material and reapply
 * it. All edits go to shared materials, so every renderer using them changes too.
 */
using UnityEngine;
using System.Collections.Generic;

public class SetVehicleStyle : MonoBehaviour
{	
	List<MeshRenderer> sharedMeshes = new List<MeshRenderer>();
	private Material sharedMat;
	private MeshRenderer glassMesh;
	private const string glassStr = "glass";
	private const string kasa = "kasa";
	
	private const string dustVal = "_DustValue";
	private const string farVal = "_FarValue";
	private const string cubemapVal = "_Cubemap";
	private const string colorVal = "_Color";

	void Awake()
	{
		Transform myTransform = transform;
		Transform kasaBone = Custom.SearchHierarchyForBone(myTransform, kasa);
		// Without a body bone the list stays empty and glass is never looked up, so later style
		// calls only edit the material itself.
		if(kasaBone == null)
			return;
		
		sharedMat = kasaBone.GetComponent<MeshRenderer>().sharedMaterial;
		if(sharedMeshes == null || sharedMeshes.Count == 0)
		{
			MeshRenderer[] childMeshes = GetComponentsInChildren<MeshRenderer>();
			foreach(MeshRenderer mesh in childMeshes)
			{
				if(mesh.sharedMaterial == sharedMat)
				{
					sharedMeshes.Add(mesh);
				}
			}
		}
		Transform glassBone = Custom.SearchHierarchyForBone(myTransform, glassStr);
		if(glassBone != null) {
			glassMesh = glassBone.GetComponent<MeshRenderer>();
		}
		SetObj();
	}
	
	private void SetObj()
	{
		Cubemap cubemap = FindCubemap();
		if(sharedMat != null)
		{
			sharedMat.SetFloat(dustVal, 1);
			sharedMat.SetFloat(farVal, 0);
			if(cubemap != null)
			{
				sharedMat.SetTexture(cubemapVal, cubemap);
			}
		}
		if (cubemap != null && glassMesh != null) {
			glassMesh.sharedMaterial.SetTexture(cubemapVal, cubemap);
		}
		for(int i = 0; i < sharedMeshes.Count; i++)
		{
			MeshRenderer mesh = sharedMeshes[i];
			mesh.sharedMaterial = sharedMat;
		}
	}

	/// <summary>
	/// Uses the menu's cubemap when the menu is present, otherwise the current track's; null leaves
	/// the cubemap slots untouched.
	/// </summary>
	private Cubemap FindCubemap() {
		if (MenuManager.Instance != null) {
			return MenuManager.Instance.cubemap;
		} else if (GameManager.Instance != null && GameManager.Instance.currentTrack != null) {
			return GameManager.Instance.currentTrack.cubemap;
		}
		return null;
	}

	public void SetStyle(Material mat, bool editMode = false)
	{	
		sharedMat = mat;
		SetObj();
	}
	
	public void SetColor(Color color, Material colorMat, bool editMode = false)
	{
		sharedMat = colorMat;
		// Writes the colour into the passed material itself before it is applied.
		sharedMat.SetColor(colorVal, color);
		SetObj();
	}

}
