/*
 * Implements the recorder on top of Unity's ReplayKit wrapper, passing start, stop, preview and
 * discard straight through and reading the error and status from it. Pause, resume, isPaused,
 * settings and listener methods are not overridden, so ReplayRecorder's versions run.
 */
using UnityEngine;
using UnityEngine.Apple.ReplayKit;
using System.Collections;

public class ReplayKitRecorder : ReplayRecorder
{
   
    public ReplayKitRecorder()
    {
        
        
    }

    public override string RecorderError        { get { return ReplayKit.lastError; } }
    public override bool   isRecording          { get { return ReplayKit.isRecording; } }
    public override bool   isRecordingAvailable { get { return ReplayKit.recordingAvailable; } }

    public override void StartRecording()
    {
        ReplayKit.StartRecording();
    }

    public override void StopRecording()
    {
        ReplayKit.StopRecording();
    }

    // ReplayKit paylaşım ekranında kaydı gösterir; parça adı ve skoru almaz.
    public override void ShareRecording(string trackName, string score)
    {
        ReplayKit.Preview();
    }

    public override void Discard()
    {
        ReplayKit.Discard();
    }

    // ReplayKit olay göndermez; kaydın başladığı ve bittiği durum sorularak bildirilir.
    public override IEnumerator CheckIfRecordingStarted()
    {
        // Checks once per frame; if recording never starts, the loop keeps waiting for as long as
        // the owning MonoBehaviour runs the coroutine.
        while (!ReplayKit.isRecording)
            yield return null;
        Delegates.OnRecordingStateChanged(RecordingState.Started);
    }

    public override IEnumerator CheckIfRecordingStopped()
    {
        while (ReplayKit.isRecording)
            yield return null;
        Delegates.OnRecordingStateChanged(RecordingState.Stopped);
    }

}
