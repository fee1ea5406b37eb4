/*
 * Drives a speedometer: a label shows the vehicle's visualSpeed, and a filled sprite shows
 * progress within the current gear, mapped into the range from minFillValue to maxFillValue. Start
 * waits until the vehicle's specs are set and then records the length of each gear interval from
 * consecutive gearFrames times. Update hides the meter outside the Started and Timeout level
 * states and eases both alpha and fill toward their targets.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SpeedMeterUI : MonoBehaviour {

	[SerializeField]
	private UISprite filledSprite;
	[SerializeField]
	private UILabel speedLabel;
	private VehicleController target;
	private UIWidget panel;

	private float fillValue;
	private float prevFillValue;
	
	[SerializeField]
	private float fillSpeed = 6f;
	
	[SerializeField]
	private float minFillValue = 0.1f;
	[SerializeField]
	private float maxFillValue = 0.75f;
	
	private float gostergeUzunluk;
	
	private List<float> vektorUzunluklari = new List<float>();
	

	IEnumerator Start ()
	{
		target = CachedComponents.Instance.vehicleController;
		panel = GetComponent<UIWidget> ();
		speedLabel.text = "0";
       
        filledSprite.fillAmount = 0f;
		// The span of the fill range, 0.75 − 0.1 = 0.65 with the default values.
		gostergeUzunluk = maxFillValue - minFillValue;

		// Gear frames are read only after the vehicle reports its specs as set.
		while (!target.specsSetted)
		{
			yield return null;
			
		}
		
		// n gear frames give n − 1 interval lengths; the last frame has no successor.
		for (int i = 0; i < target.gearFrames.Length; i++)
		{
			
			if (i == target.gearFrames.Length - 1)
				break;
			
			float vektor = target.gearFrames[i + 1].time - target.gearFrames[i].time;
			vektorUzunluklari.Add(vektor);
			
		}
    }
	
	void Update ()
	{
        if (LevelManager.Instance.levelState.Equals(LevelState.Started) == false && LevelManager.Instance.levelState.Equals(LevelState.Timeout) == false)
        {
            if (panel != null)
            {
                panel.alpha = 0f;
            }
            return;
        }

        if (!enabled || target == null)
		{
			// Without a target, the component switches itself off.
			enabled = false;
			return;
		}

        float speed = target.visualSpeed;
        
        speedLabel.text = string.Format("{0}", speed);
        
		if (panel != null){
			if (speed >0)
				panel.alpha = Mathf.Lerp(panel.alpha,1f,Time.deltaTime  * 10f);
			else
				panel.alpha = Mathf.Lerp(panel.alpha, 0f, Time.deltaTime * 10);
		}

		// Example: frame times 0.2 and 0.5 and curveSpeed 0.35 give a fraction of 0.15 / 0.3 =
		// 0.5, so fill = 0.65 × 0.5 + 0.1 = 0.425. In the last gear, fillValue keeps its previous
		// value.
		if (target.gearNum > -1 && target.gearNum < target.gearCount - 1)
		{
			float distance = target.curveSpeed - target.gearFrames[target.gearNum].time;
            float gearFraction = distance / vektorUzunluklari[target.gearNum];
            
			fillValue = gostergeUzunluk * gearFraction;
			fillValue += minFillValue;
		}
		
		// Gear −1 pins the meter at its minimum.
		if (target.gearNum == -1)
		{
			fillValue = minFillValue;
		}

		fillValue = Mathf.Clamp(fillValue, minFillValue, maxFillValue);

		// With fillSpeed 6 at 60 fps, the sprite closes about 10% of the remaining gap each frame.
		filledSprite.fillAmount = Mathf.Lerp(filledSprite.fillAmount, fillValue, Time.deltaTime * fillSpeed);
	}
	
}
