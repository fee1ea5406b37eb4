/*
 * Shows a smoothed frame time and frame rate, with quality and screen details, on the attached
 * NGUI label every frame.
 */
using UnityEngine;

public class DebugFPS : MonoBehaviour {
	
	private UILabel m_label;
	private float deltaTime = 0.0f;

	UILabel label {
		get {
			if(m_label == null) {
				m_label = GetComponent<UILabel>();
			}
			return m_label;
		}
	}
	
	void Update () {
		// Moves 10% toward the latest frame time: with an average of 0.020 s and a frame of 0.030
		// s the result is 0.021 s, shown as 21.0 ms and 48 fps.
		deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
		var msec = deltaTime * 1000.0f;
		var fps = 1.0f / deltaTime;

		var text = string.Format("{0:0.0} ms ({1:0.} fps\nKALiTE: {2}\nEKRAN COZUNURLUK: {3}x{4}\nEKRAN BOYUT: {5}x{6})\nGRAFiK KARTI: {7}",
		    msec, fps,
		    GameManager.Instance.options.resolution, Screen.currentResolution.width,Screen.currentResolution.height, Screen.width,Screen.height,
		    SystemInfo.graphicsDeviceName
		    );

		label.text = text;

	}
}
