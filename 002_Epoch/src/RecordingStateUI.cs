/*
 * Shows the recording state each frame: a label plus at most one of the pause and record icons.
 */
using UnityEngine;

public class RecordingStateUI : MonoBehaviour 
{
    [SerializeField]
    private UILabel label;

    [SerializeField]
    private GameObject pauseIcon;

    [SerializeField]
    private GameObject recIcon;

    void Update()
    {
        // When the recorder is neither paused nor recording, the label keeps its last text.
        if (ReplayLevelManager.Instance.isRecordingPaused)
            label.text = "Recording paused";
        else if (ReplayLevelManager.Instance.isRecording)
            label.text = "Recording";

        pauseIcon.SetActive(ReplayLevelManager.Instance.isRecordingPaused);
        recIcon.SetActive(!ReplayLevelManager.Instance.isRecordingPaused && ReplayLevelManager.Instance.isRecording);
    }


}
