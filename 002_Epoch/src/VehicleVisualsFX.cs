/*
 * Drives a vehicle's shader effects through material properties each frame. Start looks up child
 * transforms by name and decides the mode: when a VehicleController sits on the same object it
 * sets up dust on the "Kasa" material, the headlight and two stop-light flares; otherwise it sets
 * up the upgrade effect instead. Update runs the electrical effect in both modes, then either stop
 * lights and dust or the upgrade fade. ShowFX and ShowUpgradeFX only set flags and starting values
 * that the per-frame methods then ease toward. CollisionStay places pooled particles at contact
 * points.
 */
using UnityEngine;

public class VehicleVisualsFX : MonoBehaviour
{
    #region Variables
    /// <summary>
    /// Cleared in Start when there is no VehicleController and in Dust once the dust value reaches
    /// exactly 0, after which Dust no longer runs.
    /// </summary>
    [SerializeField] [Header("--- KiRLENME ---")] private bool kirlenmeEfekti;
    private Material kasaMat;
    [SerializeField] private float vehicleDustSpeedThreshold = 18f;
    [SerializeField] private float dustSpeed = 0.03f;
    private float lerpedDustValue;

    private MeshRenderer electricalFx;
    private Material electricalFxMat;
    private bool showElectrialFX;

    private MeshRenderer upgradeFx;
    private bool showUpgradeFx;
    private Material upgradeFxMat;
    /// <summary>
    /// Seconds the upgrade effect has been shown; UpgradeFX clears the request once this passes 1.
    /// </summary>
    private float waitUpgrade;

    private const string upgradeFxName = "Upgrade";
    #endregion

    #region Constants
    private const string visibilityName = "_Visibility";
    private const string stopName = "LensFlare";
    private const string fxName = "FX";
    private const string kasaName = "Kasa";
    private const string bodyName = "Body";
    private const string colorName = "_Color";
    private const string dustColorName = "_DustColor";
    private const string dustValueName = "_DustValue";
    private const string farValueName = "_FarValue";
    private const string headlightName = "Headlight";
    /// <summary>
    /// Names of the two stop-light children looked up under the LensFlare transform.
    /// </summary>
    private const string bir = "1";
    private const string iki = "2";
    #endregion

    private Transform m_transform;
    private VehicleController vehicleController;

    [HeaderAttribute("--- STOPLAR ---")]
    [SerializeField]
    [Space(10)]
    private Color stopsOnColor = new Color32(212, 112, 112, 255);
    [SerializeField] private Color stopsOffColor = new Color(0, 0, 0, 0);
    /// <summary>
    /// True only when a VehicleController is on this same object; it picks the in-game effects or
    /// the upgrade effect in Update.
    /// </summary>
    private bool ingame;

    /// <summary>
    /// Slots 0 and 1 hold the flare renderers found under children "1" and "2"; either may stay
    /// null.
    /// </summary>
    private MeshRenderer[] stopFlares = new MeshRenderer[2];
    private Material[] stopMaterials = new Material[2];
    private Color fxColor = new Color(0, 0, 0, 0);

    private float lightVal;
    private Color dustColor = new Color(0, 0, 0, 1);

    #region Awake
    private void Awake()
    {
        m_transform = transform;
    }
    #endregion

    #region Start
    private void Start()
    {
        // The electrical effect is looked up in both modes, since Update calls ElectricalFX
        // regardless of ingame.
        Transform fxTransform = Custom.SearchHierarchyForBone(m_transform, fxName, false);
        if (fxTransform)
        {
            electricalFx = fxTransform.GetComponent<MeshRenderer>();
            // sharedMaterial is the material asset itself, so writes to it reach every renderer
            // that uses it.
            electricalFxMat = electricalFx.sharedMaterial;
        }

        vehicleController = GetComponent<VehicleController>();
        ingame = vehicleController != null;

        if (ingame)
        {
            Transform kasaTransform;
            if (kirlenmeEfekti)
            {
                kasaTransform = Custom.SearchHierarchyForBone(m_transform, kasaName, false);
                if (kasaTransform)
                {
                    kasaMat = kasaTransform.GetComponent<MeshRenderer>().sharedMaterial;
                }
                // Reads GameManager.Instance.currentTrack, so a track must be set before Start
                // when dust is on.
                dustColor = GameManager.Instance.currentTrack.dustColor;
            }

            Transform headlightFx = Custom.SearchHierarchyForBone(m_transform, headlightName, false);
            if (headlightFx != null)
            {

                // The headlight object is shown or hidden once here, from the current track's
                // headlight flag.
                headlightFx.gameObject.SetActive(GameManager.Instance.currentTrack.headlight);
            }

            Transform lensFlare = Custom.SearchHierarchyForBone(m_transform, stopName, false);
            if (lensFlare != null)
            {
                // Stop-Lights 1.
                Transform stop = Custom.SearchHierarchyForBone(lensFlare, bir, false);
                Transform flare;

                if (stop != null)
                {
                    flare = Custom.SearchHierarchyForBone(stop, bodyName, false);
                    if (flare != null)
                    {
                        stopFlares[0] = flare.GetComponent<MeshRenderer>();
                    }
                }

                // Stop-Lights 2.
                stop = Custom.SearchHierarchyForBone(lensFlare, iki, false);
                if (stop != null)
                {
                    flare = Custom.SearchHierarchyForBone(stop, bodyName, false);
                    if (flare != null)
                    {
                        stopFlares[1] = flare.GetComponent<MeshRenderer>();
                    }
                }

                // Set color
                for (int i = 0; i < stopFlares.Length; i++)
                {
                    // A missing flare leaves its material slot null, which StopLights treats as no
                    // stop lights at all.
                    if (stopFlares[i] == null) continue;
                    stopMaterials[i] = stopFlares[i].sharedMaterial;
                    // Stop lights start in the off colour.
                    stopMaterials[i].SetColor(colorName, stopsOffColor);
                }
            }
        }
        else
        {
            // Outside play there is no dust, so Dust never runs.
            kirlenmeEfekti = false;

            Transform fx = Custom.SearchHierarchyForBone(m_transform, upgradeFxName, false);
            if (fx)
            {
                upgradeFx = fx.GetComponent<MeshRenderer>();
                upgradeFxMat = upgradeFx.sharedMaterial;
            }
        }
    }
    #endregion

    #region Update
    private void Update()
    {
        if (!enabled)
        {
            return;
        }

        ElectricalFX();
        if (ingame)
        {
            StopLights();
            if (kirlenmeEfekti) Dust();
        }
        else
        {
            UpgradeFX();
        }
    }
    #endregion

    #region Electrical FX
    private void ElectricalFX()
    {
        if (showElectrialFX && electricalFxMat != null)
        {
            // Each frame _Visibility moves toward 1 by deltaTime*5 of the remaining gap; from 0 at
            // 60 fps the first frame gains about 0.083.
            float val = Mathf.Lerp(electricalFxMat.GetFloat(visibilityName), 1, Time.deltaTime * 5);
            electricalFxMat.SetFloat(visibilityName, val);
        }
    }
    #endregion

    #region Upgrade FX
    private void UpgradeFX()
    {
        if (upgradeFxMat != null)
        {
            int targetVisibility = showUpgradeFx ? 1 : 0;
            // Fades toward 1 while the request is on and back toward 0 after it clears.
            float val = Mathf.Lerp(upgradeFxMat.GetFloat(visibilityName), targetVisibility, Time.deltaTime * 5);
            upgradeFxMat.SetFloat(visibilityName, val);
            if (showUpgradeFx)
            {
                waitUpgrade += Time.deltaTime;
                // After just over one second of accumulated time the request lapses, so a single
                // ShowUpgradeFX(true) gives a pulse that rises and then fades.
                if (waitUpgrade > 1)
                {
                    showUpgradeFx = false;
                    waitUpgrade = 0;
                }
            }
        }
    }
    #endregion

    #region Show FX
    public void ShowFX(bool _active = true)
    {
        // Each call recolours the effect, resets visibility to 0 and sets the object's active
        // state, so showing again restarts the fade-in in ElectricalFX; it relies on the FX
        // renderer found in Start.
        Color32 col = new Color32(255, 58, 0, 255);
        electricalFxMat.SetColor(colorName, col);
        electricalFxMat.SetFloat(visibilityName, 0);
        electricalFx.gameObject.SetActive(_active);
        if (_active)
        {
            AudioController.Instance.FxOpen(true);
        }
        // With false the fade stops and the hidden object keeps visibility 0.
        showElectrialFX = _active;
    }
    #endregion

    #region Show Upgrade FX
    public void ShowUpgradeFX(bool show)
    {
        showUpgradeFx = show;
        // Sound plays only when showing; hiding just clears the flag.
        if (show) AudioController.Instance.Upgrade(true);
    }
    #endregion

    #region Stop Lights
    private void StopLights()
    {
        // Both materials are required; with only one flare found, the stop lights never change.
        if (stopMaterials[0] == null || stopMaterials[1] == null) return;
        bool turnOnLights = vehicleController.turnOnStopLight;

        Color col = turnOnLights ? stopsOnColor : stopsOffColor;
        // The colour moves toward the target by deltaTime*5 of the gap each frame, about 0.083 at
        // 60 fps.
        float val = Time.deltaTime * 5;

        // Only the first material's colour is read, and both get the same result, so the pair
        // stays in step.
        Color stopCol = Color.Lerp(stopMaterials[0].GetColor(colorName), col, val);

        stopMaterials[0].SetColor(colorName, stopCol);
        stopMaterials[1].SetColor(colorName, stopCol);
    }
    #endregion

    #region Dust
    private void Dust()
    {
        if (kirlenmeEfekti)
        {
            float val = kasaMat.GetFloat(dustValueName);
            // Once the stored dust value is exactly 0 the flag turns off, and later frames skip
            // Dust.
            kirlenmeEfekti = !val.Equals(0);

            // Dust only clears while the controller's rigidbody moves faster than
            // vehicleDustSpeedThreshold, 18 by default.
            float speed = Mathf.Sqrt(vehicleController.cachedRigidbody.velocity.sqrMagnitude);

            if (speed > vehicleDustSpeedThreshold)
            {
                // Moves dust toward 0 by deltaTime*dustSpeed of the remaining amount: from 1 with
                // dustSpeed 0.03 at 60 fps it drops by 0.0005 per frame.
                lerpedDustValue = Mathf.Lerp(val, 0, Time.deltaTime * dustSpeed);
                lerpedDustValue = Mathf.Clamp01(lerpedDustValue);

                kasaMat.SetFloat(dustValueName, lerpedDustValue);
            }
        }
    }
    #endregion

    #region Collision
    /// <summary>
    /// Public entry for collision-stay events passed in from elsewhere; on a hard enough hit it
    /// spawns a pooled particle at the last contact point, facing along that contact's normal.
    /// </summary>
    public void CollisionStay(Collision col)
    {
        if (LevelFX.Instance == null)
        {
            return;
        }

        Vector3 relativeVelocity = col.relativeVelocity;
        // A sqrMagnitude under 25 means a relative speed under 5, so light touches spawn nothing
        // and no square root is taken.
        if (relativeVelocity.sqrMagnitude < 25)
        {
            return;
        }

        GameObject other = col.gameObject;
        string otherTag = other.tag;
        int layer = other.layer;

        if (layer.Equals(Layers.offroad) || layer.Equals(Layers.car))
        {
            // The other object's tag picks which pool to draw from; a null result means nothing is
            // spawned.
            GameObject particle = LevelFX.Instance.GetPooledParticle(otherTag);

            if (particle != null)
            {

                // The last entry of the contact array gives both the point and the normal.
                int lastContact = col.contacts.Length - 1;

                Transform particleTransform = particle.transform;
                particleTransform.position = col.contacts[lastContact].point;
                // LookRotation turns the particle's forward axis along the contact normal.
                particleTransform.rotation = Quaternion.LookRotation(col.contacts[lastContact].normal);

                particle.SetActive(true);
            }
        }
    }
    #endregion
}
