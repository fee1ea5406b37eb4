/*
 * Switches the garage between its default, upgrade and paint panels through SetVisuals; Upgrade
 * and Paint are shorthands that clear the other mode.
 */
using UnityEngine;

public class GarageUIManager : MonoBehaviour
{

    public static GarageUIManager Instance;
    public bool isUpgradeMode;
    public bool isPaintMode;
    [SerializeField]
    private GameObject loadingScreen;
    [SerializeField]
    private GameObject defaultVisual;
    [SerializeField]
    private GameObject upgradeVisual;
    [SerializeField]
    private GameObject paintVisual;
    [SerializeField]
    private GarageVehicleSpecs specs;

    private void Awake()
    {
        GarageUIManager.Instance = this;
    }

    private void OnEnable()
    {
        this.loadingScreen.SetActive(false);
    }

    public void SetVisuals(bool _isUpgradeMode, bool _isPaintMode)
    {
        this.isUpgradeMode = _isUpgradeMode;
        this.isPaintMode = _isPaintMode;
        // Each panel is deactivated before it is set, so a panel that stays visible is re-enabled
        // and its OnEnable refreshes it for the current vehicle.
        this.defaultVisual.SetActive(false);
        this.defaultVisual.SetActive(!this.isUpgradeMode && !this.isPaintMode);
        this.upgradeVisual.SetActive(false);
        this.upgradeVisual.SetActive(this.isUpgradeMode && !this.isPaintMode);
        this.paintVisual.SetActive(false);
        this.paintVisual.SetActive(!this.isUpgradeMode && this.isPaintMode);
        // Specs show in default and upgrade modes, told which through Show, and stay hidden in
        // paint mode.
        this.specs.gameObject.SetActive(false);
        if (!this.isPaintMode)
        {
            this.specs.gameObject.SetActive(true);
            this.specs.Show(this.isUpgradeMode);
        }
    }

    public void Upgrade(bool setToUpgradeMode)
    {
        this.SetVisuals(setToUpgradeMode, false);
    }

    public void Paint(bool setToPaintMode)
    {
        this.SetVisuals(false, setToPaintMode);
    }

    /// <summary>
    /// Shows the loading screen, then deactivates this manager's own object.
    /// </summary>
    public void OnLevelLoading()
    {
        this.loadingScreen.SetActive(true);
        gameObject.SetActive(false);
    }
}
