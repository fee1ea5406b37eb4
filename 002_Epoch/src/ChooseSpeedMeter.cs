/*
 * Shows either the fixed or the following speed meter, never both. It syncs to the current camera
 * on enable and then follows camera-change events until disabled.
 */
using UnityEngine;

public class ChooseSpeedMeter : MonoBehaviour 
{
    [SerializeField]
    private GameObject fixedSpeedMeter;
    [SerializeField]
    private GameObject followingSpeedMeter;

    private void OnEnable()
    {
        // Camera index 0 counts as following the player, so the meters are correct before any
        // change event arrives.
        OnCameraChanged(GameManager.Instance.options.currentCamInd == 0);
        Delegates.OnCameraChanged += OnCameraChanged;
    }

    private void OnDisable()
    {
        Delegates.OnCameraChanged -= OnCameraChanged;
    }

    private void OnCameraChanged(bool followPlayer)
    {
        if (followPlayer)
        {
            fixedSpeedMeter.SetActive(false);
            followingSpeedMeter.SetActive(true);
        }
        else
        {
            fixedSpeedMeter.SetActive(true);
            followingSpeedMeter.SetActive(false);
        }
    }

}
