/*
 * At start, reads the graphic quality from GameManager. NORMAL gives sceneLight hard shadows and
 * activates every listed object. Any other quality removes the shadows and deactivates those
 * objects. Without a GameManager the component disables itself.
 */
using UnityEngine;

public class QualityManager : MonoBehaviour {

    [SerializeField]
    Light sceneLight;
    [SerializeField]
    GameObject[] sceneObjects;

	// Use this for initialization
	void Start () {
        if (GameManager.Instance == null)
        {
            enabled = false;
            return;
        }

        GraphicQuality quality = GameManager.Instance.options.graphicQuality;

        if (sceneLight != null)
            sceneLight.shadows = (quality != GraphicQuality.NORMAL)? LightShadows.None : LightShadows.Hard;

        bool showObjects = (quality == GraphicQuality.NORMAL);
        for (int i = 0; i < sceneObjects.Length; i++)
        {
            sceneObjects[i].SetActive(showObjects);
        }
	}
}
