// Stand-in for the vehicle-physics plug-in's ground materials and tire effects (the plug-in is not available here).
using System.Collections.Generic;
using UnityEngine;

public class GroundMaterial
{
	public PhysicMaterial physicMaterial;
}

public class GroundMaterialManager : MonoBehaviour
{
	public List<GroundMaterial> groundMaterials = new List<GroundMaterial>();

	public GroundMaterial GetGroundMaterial(PhysicMaterial physicMaterial)
	{
		return groundMaterials.Find(g => g.physicMaterial == physicMaterial);
	}
}

public class VehicleTireEffects : MonoBehaviour
{
}
