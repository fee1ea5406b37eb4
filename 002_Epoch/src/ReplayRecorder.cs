/*
 * Base recorder whose status properties report an empty error and false, whose action methods have
 * empty bodies, and whose check coroutines yield once. RecorderManager uses it as is when
 * ReplayKit is unavailable, and ReplayKitRecorder overrides the calls ReplayKit handles.
 */
using UnityEngine;
using System.Collections;

public class ReplayRecorder
{
    public ReplayRecorder() {}


    public virtual string     RecorderError      { get { return string.Empty; } }
    public virtual bool       isRecording        { get { return false; } }
    public virtual bool       isRecordingAvailable { get { return false; } }
    public virtual bool       isPaused           { get { return false; } }

    public virtual void StartRecording()
    {

    }

    public virtual void StopRecording()
    {

    }

    public virtual void PauseRecording()
    {

    }

    public virtual void ResumeRecording()
    {

    }

    public virtual void ShareRecording(string trackName, string score)
    {

    }

    public virtual void RecorderSettings( bool setLowMemoryDevices, bool disableSingleCoreDevices, int maxRecordingMinutes)
    {

    }

    public virtual void Discard()
    {

    }

    public virtual void AttachListeners()
    {

    }

    public virtual void DetachListeners()
    {

    }

    public virtual IEnumerator CheckIfRecordingStarted()
    {
        // Finishes after one frame without broadcasting any recording state.
        yield return null;
    }

    public virtual IEnumerator CheckIfRecordingStopped()
    {
        yield return null;
    }


}
