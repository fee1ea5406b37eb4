using UnityEngine;

public class CameraTest : MonoBehaviour {

    public float plantVal = 50f;

    float[] distances = new float[32];

	// Update is called once per frame
	void Update () {
        distances[23] = plantVal;
        GetComponent<Camera>().layerCullDistances = distances;
    }
}
