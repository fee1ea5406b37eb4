/*
 * Drives the 3D garage: it builds one inactive display object per database vehicle, decides which
 * vehicles can be browsed, and shows one at a time. OnEnable resets the index, builds or hides the
 * objects, and picks the user's current vehicle if it is browsable, otherwise the first one. It
 * then enables that vehicle, and NextVehicle and PrevVehicle wrap around the browsable list. The
 * bool properties derive ownership, selection, paint and upgrade rights from GameManager for the
 * vehicle on show. The paint methods apply colour or sticker materials through the vehicle's
 * SetVehicleStyle component.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GarageBase : MonoBehaviour
{

    /// <summary>
    /// Set in Awake; the garage buttons and panels reach the current vehicle and its rights through
    /// it, so they depend on Awake having run.
    /// </summary>
    public static GarageBase Instance;
    [SerializeField]
    private Transform vehiclesContainer;

    [HideInInspector]
    public Vehicle currentVehicle;
    [HideInInspector]
    public int currentVehicleInd;
    /// <summary>
    /// True when GameManager has a current mode core; then only that mode's vehicles are browsable,
    /// and painting needs ownership rather than selection.
    /// </summary>
    private bool onlyModeSpecialCars;
    /// <summary>
    /// Stays true once display objects exist, so later OnEnable calls only hide them instead of
    /// instantiating them again.
    /// </summary>
    private bool vehiclesCreated;
    [HideInInspector]
    public List<Vehicle> currentVehicles = new List<Vehicle>();
    private List<Vehicle> allVehicles = new List<Vehicle>();

    public GarageBase()
    {
    }

    private void Awake()
    {
        GarageBase.Instance = this;
    }

    private void OnEnable()
    {
        this.currentVehicleInd = 0;
        this.onlyModeSpecialCars = GameManager.Instance.currentModeCore != null;
        this.CreateVehicles();
        Vehicle vehicle = GameManager.Instance.GetUserCurrentVehicleDetails();
        // Keeps index 0 when the user's vehicle is not in the browsable list, for example a mode
        // that offers other cars.
        if (vehicle != null && this.currentVehicles != null && this.currentVehicles.Contains(vehicle))
        {
            this.currentVehicleInd = this.currentVehicles.IndexOf(vehicle);
        }
        this.EnableCurrentVehicle();
    }

    private void CreateVehicles()
    {
        // The Vehicle entries are the database's own objects, so the garageObj and
        // vehicleStyleScript assigned below are still there on later enables.
        this.allVehicles = new List<Vehicle>(GameManager.Instance.vehicleDB.vehicleList);
        if (this.vehiclesCreated)
        {
            // Re-enable path: deactivate every existing display object so that only the one
            // enabled afterwards is visible.
            for (int i = 0; i < this.allVehicles.Count; i++)
            {
                if (this.allVehicles[i].garageObj != null)
                {
                    this.allVehicles[i].garageObj.SetActive(false);
                }
                else
                {
                    Custom.LogError(this.allVehicles[i].firstName + " " + this.allVehicles[i].lastName + " garaj objesi yok");
                }
            }
        }
        else
        {
            for (int j = 0; j < this.allVehicles.Count; j++)
            {
                // Vehicles without a garage prefab are logged and skipped, leaving their garageObj
                // unset.
                if (this.allVehicles[j].garagePrefab == null)
                {
                    Custom.LogError(this.allVehicles[j].firstName + " " + this.allVehicles[j].lastName + " garaj prefabı yok");
                    continue;
                }
                GameObject garageObj = Custom.CreateObject(this.allVehicles[j].garagePrefab, this.vehiclesContainer);
                // Copies the prefab's local pose so each car sits in the container as authored
                // rather than at the container's origin.
                garageObj.transform.localPosition = this.allVehicles[j].garagePrefab.transform.localPosition;
                garageObj.transform.localRotation = this.allVehicles[j].garagePrefab.transform.localRotation;
                this.allVehicles[j].garageObj = garageObj;
                this.allVehicles[j].vehicleStyleScript = garageObj.GetComponent<SetVehicleStyle>();
                garageObj.SetActive(false);
            }
            this.vehiclesCreated = true;
        }
        if (this.onlyModeSpecialCars)
        {
            // The mode's list replaces the database order, so currentVehicleInd indexes the mode's
            // vehicles, not the database.
            VehicleObj[] vehicles = GameManager.Instance.currentModeCore.vehicles;
            this.currentVehicles = new List<Vehicle>();
            for (int k = 0; k < vehicles.Length; k++)
            {
                this.currentVehicles.Add(vehicles[k].vehicle);
            }
            return;
        }
        this.currentVehicles = new List<Vehicle>(this.allVehicles);
    }

    private void EnableCurrentVehicle()
    {
        SpinGarage.Instance.Reset();
        // With an empty list it only logs, leaving currentVehicle as it was and showing no car.
        if (this.currentVehicles == null || this.currentVehicles.Count == 0)
        {
            Custom.LogError("Hiç araba oluşturalamadı, veritabanı boş.");
            return;
        }
        this.currentVehicle = this.currentVehicles[this.currentVehicleInd];
        this.currentVehicle.garageObj.SetActive(true);
        this.DefaultVehicleStyle();
        // Returns the UI to the default panel, which re-enables the info widgets for this vehicle.
        GarageUIManager.Instance.SetVisuals(false, false);
    }

    public void DefaultVehicleStyle()
    {
        // Unowned vehicles preview GameManager's free colour; owned ones reapply their saved
        // style, and nothing changes if no user record is found.
        if (!this.isOwned)
        {
            this.SetVehiclePaintStyle(VehiclePaintStyle.Color, GameManager.Instance.FindFreeVehicleColor(this.currentVehicle.vehicleId));
            return;
        }
        UserVehicle userVehicle = GameManager.Instance.GetUserVehicleById(this.currentVehicle.vehicleId);
        if (userVehicle != null)
        {
            if (userVehicle.currentPaintStyle == VehiclePaintStyle.Color)
            {
                this.SetVehiclePaintStyle(VehiclePaintStyle.Color, userVehicle.currentStyleId);
                return;
            }
            if (userVehicle.currentPaintStyle == VehiclePaintStyle.Sticker)
            {
                this.SetVehiclePaintStyle(VehiclePaintStyle.Sticker, userVehicle.currentStyleId);
            }
        }
    }

    private void DisableCurrentVehicle()
    {
        // Re-reads the vehicle at the current index before hiding it, so callers must change
        // currentVehicleInd only after this call.
        this.currentVehicle = this.currentVehicles[this.currentVehicleInd];
        this.currentVehicle.garageObj.SetActive(false);
        this.ShowFxUpgrade(false);
    }

    public void NextVehicle()
    {
        int nextVehicleInd = this.currentVehicleInd + 1;
        // Wraps around: with 5 vehicles, Next from index 4 goes to 0 and Prev from index 0 goes to
        // 4.
        if (nextVehicleInd >= this.currentVehicles.Count)
        {
            nextVehicleInd = 0;
        }
        this.DisableCurrentVehicle();
        this.currentVehicleInd = nextVehicleInd;
        this.EnableCurrentVehicle();
    }

    public void PrevVehicle()
    {
        int prevVehicleInd = this.currentVehicleInd - 1;
        if (prevVehicleInd < 0)
        {
            prevVehicleInd = this.currentVehicles.Count - 1;
        }
        this.DisableCurrentVehicle();
        this.currentVehicleInd = prevVehicleInd;
        this.EnableCurrentVehicle();
    }

    public bool canPaintVehicle
    {
        get
        {
            // In a mode the vehicle only has to be owned; outside one it must also be the user's
            // selected vehicle.
            if (this.onlyModeSpecialCars)
            {
                return this.isOwned;
            }
            return this.isVehicleSelected;
        }
    }

    public bool canSelectAndGo
    {
        get
        {
            return this.isOwned && this.onlyModeSpecialCars;
        }
    }

    public bool isVehicleSelected
    {
        get
        {
            return this.isOwned && this.currentVehicle.vehicleId.Equals(GameManager.Instance.vehicleInventory.currentVehicleId);
        }
    }

    public bool isOwned
    {
        get
        {
            return GameManager.Instance.HasVehicle(this.currentVehicle.vehicleId);
        }
    }

    public bool canUpgrade
    {
        get
        {
            // Needs paint rights, ownership and an upgrade index below the last; for example, with
            // 3 upgrades a last index of 2 gives false.
            if (!this.canPaintVehicle || !this.isOwned)
            {
                return false;
            }
            return GameManager.Instance.GetUserVehicleLastUpgradeInd(this.currentVehicle.vehicleId) < this.currentVehicle.upgrades.Length - 1;
        }
    }

    public void SetVehiclePaintStyle(VehiclePaintStyle _paintStyle, int _paintStyleInd)
    {
        // The sticker index is checked against the stickers array, but the colour path only checks
        // that colors is not empty, so callers must pass a valid colour index.
        if (_paintStyle == VehiclePaintStyle.Sticker)
        {
            if (this.currentVehicle.stickers != null && this.currentVehicle.stickers.Length > _paintStyleInd)
            {
                if (this.currentVehicle.stickers[_paintStyleInd].mat != null)
                {
                    this.currentVehicle.vehicleStyleScript.SetStyle(this.currentVehicle.stickers[_paintStyleInd].mat, false);
                    return;
                }
                Debug.LogError(this.currentVehicle.firstName + " " + this.currentVehicle.lastName + " => rally materiali eksik.");
                return;
            }
            else
            {
                Debug.LogError(this.currentVehicle.firstName + " " + this.currentVehicle.lastName + " => " + (_paintStyleInd + 1) + " sayıda stil yok.");
            }
            return;
        }
        if (_paintStyle == VehiclePaintStyle.Color)
        {
            if (this.currentVehicle.colors.Length > 0)
            {
                if (this.currentVehicle.defaultMaterial != null)
                {
                    this.currentVehicle.vehicleStyleScript.SetColor(this.currentVehicle.colors[_paintStyleInd].color, this.currentVehicle.defaultMaterial, false);
                    return;
                }
                Custom.LogError(this.currentVehicle.firstName + " " + this.currentVehicle.lastName + " => default (renk)  materiali eksik.");
                return;
            }
            else
            {
                Custom.LogError(this.currentVehicle.firstName + " " + this.currentVehicle.lastName + " => " + (_paintStyleInd + 1) + " sayıda renk yok.");
            }
        }
    }

    /// <summary>
    /// Both methods look up VehicleVisualsFX on the shown vehicle's object on each call;
    /// DisableCurrentVehicle uses ShowFxUpgrade(false) to stop the effect before switching cars.
    /// </summary>
    public void ShowFx()
    {
        this.currentVehicle.garageObj.GetComponent<VehicleVisualsFX>().ShowFX(true);
    }

    public void ShowFxUpgrade(bool show = true)
    {
        this.currentVehicle.garageObj.GetComponent<VehicleVisualsFX>().ShowUpgradeFX(show);
    }
}
