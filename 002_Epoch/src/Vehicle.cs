/*
 * Plain serializable record for one vehicle. It holds names, pricing, menu sprite, player, AI,
 * garage and ghost prefabs, camera settings, materials, sticker and colour options, level, and the
 * base and upgrade specs. It has no methods.
 */
using UnityEngine;

[System.Serializable]
public class Vehicle
{
    public string vehicleId;
    public string firstName;
    public string lastName;

    public int price;
    public PriceType priceType;
    public int stylePrice;

    public UIAtlas menuAtlas;
    public string menuSpriteName;

    /// <summary>
    /// HideInInspector covers only playerPrefab; aiPrefab below still shows in the Inspector.
    /// </summary>
    [HideInInspector]
    public GameObject playerPrefab;
    public GameObject aiPrefab;

    public GameObject garagePrefab;
    public GameObject ghostPrefab;

    public CameraSettings cameraSettings;

    /// <summary>
    /// Unlike defaultSpecs, currentSpec gets a fresh instance when the object is constructed.
    /// </summary>
    public VehicleSpec currentSpec = new VehicleSpec();

    [HideInInspector]
    public GameObject garageObj;
	public GameObject sceneObj;
	public SetVehicleStyle vehicleStyleScript;
    public Material defaultMaterial;
    public Material lowMaterial;

    public VehicleStyle[] stickers;
    public VehicleColor[] colors;

    public int level;
    public int maxUpgradeLevel;

    public VehicleSpec defaultSpecs;
    public VehicleSpec[] upgrades;

    public VehicleIntroData introData;
}
