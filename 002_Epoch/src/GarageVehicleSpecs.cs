/*
 * Fills four stat bars (engine, torque, tire, chassis) for the vehicle selected in the garage.
 * Each bar is scaled against the same stat of the vehicle's last upgrade entry. Show first zeroes
 * every fill, then tweens the current-value bars over 0.3 s after a 0.1 s delay. In upgrade mode
 * it also tweens the upgradeFill bars after 0.11 s and replaces each label with the next upgrade's
 * value.
 */
using UnityEngine;

public class GarageVehicleSpecs : MonoBehaviour {
    [SerializeField]
    private GarageVehicleSpecStyle engine;
    [SerializeField]
    private GarageVehicleSpecStyle torque;
    [SerializeField]
    private GarageVehicleSpecStyle tire;
    [SerializeField]
    private GarageVehicleSpecStyle chasis;

    private VehicleSpec specToUpgrade;

    /// <summary>
    /// Inspector-set UI for one stat: the bar for the current value, the bar for the upgrade
    /// preview, and the number label.
    /// </summary>
    [System.Serializable]
    class GarageVehicleSpecStyle
    {
        public UISprite defaultFill;
        public UISprite upgradeFill;
        public UILabel specVal;
    }

    public void Show(bool isUpgradeMode)
    {
        engine.defaultFill.fillAmount = 0f;
        engine.upgradeFill.fillAmount = 0f;

        torque.defaultFill.fillAmount = 0f;
        torque.upgradeFill.fillAmount = 0f;

        tire.defaultFill.fillAmount = 0f;
        tire.upgradeFill.fillAmount = 0f;

        chasis.defaultFill.fillAmount = 0f;
        chasis.upgradeFill.fillAmount = 0f;

        Vehicle vehicle = GarageBase.Instance.currentVehicle;

        // Last applied upgrade index for an owned vehicle, or -1 for one not owned, so the preview
        // then reads upgrades[0].
        int upgradeInd = 0;

        if (GarageBase.Instance.isOwned)
        {
            upgradeInd = GameManager.Instance.GetUserVehicleLastUpgradeInd(vehicle.vehicleId);
        }
        else
        {
            upgradeInd = -1;
        }

        VehicleSpec spec = vehicle.currentSpec;

        // Each stat string is trimmed; a blank becomes 0, and other text must parse as an integer
        // or int.Parse throws.
        int engSpec = spec.garageEngine.Trim().Equals(string.Empty) ? 0 : int.Parse(spec.garageEngine.Trim());
        int torSpec = spec.garageTorque.Trim().Equals(string.Empty) ? 0 : int.Parse(spec.garageTorque.Trim());
        int tirSpec = spec.garageTire.Trim().Equals(string.Empty) ? 0 : int.Parse(spec.garageTire.Trim());
        int chaSpec = spec.garageChasis.Trim().Equals(string.Empty) ? 0 : int.Parse(spec.garageChasis.Trim()); 

        // vLen is -1 when there are no upgrades; each max then falls back to the current stat
        // itself.
        int vLen = vehicle.upgrades.Length - 1;

        float engMax = engSpec;

        if (vLen > -1)
        {
            engMax = float.Parse(vehicle.upgrades[vLen].garageEngine);
        }

        // Integer multiply, then float divide: engine 120 with a last-upgrade engine of 200 gives
        // 12000 / 200 = 60, then times 0.01 gives a fill of 0.6.
        float e = (engSpec * 100) / engMax;
        e *= 0.01f;
        TweenFill.Begin(engine.defaultFill.gameObject, 0.3f, e).delay = 0.1f;
        // The label shows the raw stat string, not the parsed number.
        engine.specVal.text = spec.garageEngine;

        float torMax = torSpec;

        if (vLen > -1)
        {
            torMax = float.Parse(vehicle.upgrades[vLen].garageTorque);
        }

        float t = (torSpec * 100) / torMax;
        t *= 0.01f;
        TweenFill.Begin(torque.defaultFill.gameObject, 0.3f, t).delay = 0.1f;
        torque.specVal.text = spec.garageTorque;

        float tirMax = tirSpec;

        if (vLen > -1)
        {
            tirMax = float.Parse(vehicle.upgrades[vLen].garageTire);
        }

        float ti = (tirSpec * 100) / tirMax;
        ti *= 0.01f;
        TweenFill.Begin(tire.defaultFill.gameObject, 0.3f, ti).delay = 0.1f;
        tire.specVal.text = spec.garageTire;

        float chaMax = chaSpec;

        if (vLen > -1)
        {
            chaMax = float.Parse(vehicle.upgrades[vLen].garageChasis);
        }

        float c = (chaSpec * 100) / chaMax;
        c *= 0.01f;
        TweenFill.Begin(chasis.defaultFill.gameObject, 0.3f, c).delay = 0.1f;
        chasis.specVal.text = spec.garageChasis;        

        if(isUpgradeMode && GarageBase.Instance.canUpgrade)
        {
            // The next upgrade entry is read by index, so upgradeInd + 1 must fall inside
            // vehicle.upgrades.
            int upInd = upgradeInd + 1;

            float engMax2 = float.Parse(vehicle.upgrades[upInd].garageEngine);
            // The preview uses the same max as the current bar: a next engine value of 160 over a
            // max of 200 fills 0.8.
            float e2 = (engMax2 * 100) / engMax;
            e2 *= 0.01f;
            TweenFill.Begin(engine.upgradeFill.gameObject, 0.3f, e2).delay = 0.11f;
            engine.specVal.text = vehicle.upgrades[upInd].garageEngine;

            float torMax2 = float.Parse(vehicle.upgrades[upInd].garageTorque);
            float t2 = (torMax2 * 100) / torMax;
            t2 *= 0.01f;
            TweenFill.Begin(torque.upgradeFill.gameObject, 0.3f, t2).delay = 0.11f;
            torque.specVal.text = vehicle.upgrades[upInd].garageTorque;

            float tirMax2 = float.Parse(vehicle.upgrades[upInd].garageTire);
            float ti2 = (tirMax2 * 100) / tirMax;
            ti2 *= 0.01f;
            TweenFill.Begin(tire.upgradeFill.gameObject, 0.3f, ti2).delay = 0.11f;
            tire.specVal.text = vehicle.upgrades[upInd].garageTire;

            float chaMax2 = float.Parse(vehicle.upgrades[upInd].garageChasis);
            float c2 = (chaMax2 * 100) / chaMax;
            c2 *= 0.01f;
            TweenFill.Begin(chasis.upgradeFill.gameObject, 0.3f, c2).delay = 0.11f;
            chasis.specVal.text = vehicle.upgrades[upInd].garageChasis;
        }        
    }
}
