/*
 * Owns the screen recorder and forwards start, stop, pause, resume, share and discard calls and
 * status queries to it. It begins with a ReplayRecorder whose methods do nothing and swaps in a
 * ReplayKitRecorder when the ReplayKit API is available. OnAwake must run before the other calls,
 * and OnRecorderDestroy at teardown.
 */
using UnityEngine;
using UnityEngine.Apple.ReplayKit;

public class RecorderManager : MonoBehaviour 
{
    public bool isRecorderAvailable;

    [SerializeField]
    private bool setLowMemoryDevices = true;

    [SerializeField]
    private bool disableSingleCoreDevices = true;

    [SerializeField]
    private int maxRecordingMinutes = 10;

    public ReplayRecorder recorder = new ReplayRecorder();


    public void OnAwake()
    {
        isRecorderAvailable = ReplayKit.APIAvailable;
        if (isRecorderAvailable)
            recorder = new ReplayKitRecorder();

        recorder.RecorderSettings(setLowMemoryDevices, disableSingleCoreDevices, maxRecordingMinutes);
        recorder.AttachListeners();

    }

    public void OnRecorderDestroy()
    {
        recorder.DetachListeners();
    }


    public void StartRecording()
    {
        recorder.StartRecording();

        // Only the ReplayKit recorder gets the polling coroutine that broadcasts Started once
        // recording is actually running. The check compares the exact type, so a subclass would
        // not match.
        if (recorder.GetType() == typeof(ReplayKitRecorder))
            StartCoroutine(recorder.CheckIfRecordingStarted());
    }

    public void StopRecording()
    {
        recorder.StopRecording();

        if (recorder.GetType() == typeof(ReplayKitRecorder))
            StartCoroutine(recorder.CheckIfRecordingStopped());
        
    }

    public void PauseRecording()
    {
        recorder.PauseRecording();
    }

    public void ResumeRecording()
    {
        recorder.ResumeRecording();
    }

    public void ShareRecording(string levelName, string score)
    {
        recorder.ShareRecording(levelName, score);

    }

    public void Discard()
    {
        recorder.Discard();
    }



    public bool isRecording { get { return recorder.isRecording; } }
    public string RecorderError { get { return recorder.RecorderError; } }
    public bool isRecordingAvailable { get { return recorder.isRecordingAvailable; } }
    public bool isRecordingPaused   { get { return recorder.isPaused; } }
}
