/*
 * Keeps this camera's effects in step with the game options: the AmplifyColorEffect follows the
 * color option and the VignetteAndChromaticAberration component follows the DOF option. Current
 * values are applied on enable when a GameManager exists. Later changes arrive through the
 * Delegates events, which are subscribed on enable and removed on disable. The bloom handler takes
 * no action.
 */
using UnityEngine;

public class SetCameraOptions : MonoBehaviour
{
    UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration m_DOF;
    UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration DOF
    {
        get
        {
            if (m_DOF == null)
                m_DOF = GetComponent<UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration>();
            return m_DOF;
        }
    }


    AmplifyColorEffect colorCorrection;

	// Use this for initialization
	void OnEnable () {
        if (GameManager.Instance != null)
        {
            // These run only when a GameManager exists, but the subscriptions below are made in
            // either case.
            OnCameraColorChanged(GameManager.Instance.options.colorFx);
            OnCameraDOFChanged(GameManager.Instance.options.dof);
        }

        Delegates.OnCameraBloomChanged += OnCameraBloomChanged;
        Delegates.OnCameraColorChanged += OnCameraColorChanged;
        Delegates.OnCameraDOFChanged += OnCameraDOFChanged;
	}

    void OnDisable()
    {
        Delegates.OnCameraColorChanged -= OnCameraColorChanged;
        Delegates.OnCameraBloomChanged -= OnCameraBloomChanged;
        Delegates.OnCameraDOFChanged -= OnCameraDOFChanged;
    }

    void OnCameraBloomChanged(bool val)
    {
    }

    void OnCameraColorChanged(bool val)
    {
        // Looked up on first use and kept for later calls.
        if (!colorCorrection)
            colorCorrection = GetComponent<AmplifyColorEffect>();

        colorCorrection.enabled = val;
    }

    void OnCameraDOFChanged(bool val)
    {
        if( DOF != null )
            DOF.enabled = val;
    }
}
