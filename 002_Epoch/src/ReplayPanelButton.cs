/*
 * Turns presses and clicks on a replay panel button into calls on the nearest ReplayPanelUI, with
 * the button's kind chosen in the inspector. Rewind and fast forward act while held: pressing
 * starts them, and releasing returns to playback or pause according to the replay state saved at
 * the press. The other kinds act on click.
 */
using UnityEngine;

public class ReplayPanelButton : MonoBehaviour
{

    private enum ReplayButton
    {
        Quit,
        ChangeCamera,
        Rewind,
        Playback,
        Pause,
        FastForward,
        Record,
        StopRecording,
        Share,
        PlayRecording
    };

    [SerializeField]
    private ReplayButton button;

    private ReplayPanelUI panelUI;
    private ReplayState before;

    void Awake()
    {
        // GetComponentInParent checks this object itself before its parents.
        panelUI = GetComponentInParent<ReplayPanelUI>();
    }


    void OnPress(bool pressed)
    {
        // Saved on every press, so that the release knows what was happening before the hold.
        if(pressed)
           before  = ReplayLevelManager.Instance.replayState;

        switch (button)
        {
            case ReplayButton.Record:
                break;
            case ReplayButton.StopRecording:
                break;
            case ReplayButton.Rewind:
                RRD(pressed);
                break;
            case ReplayButton.Playback:
                break;
            case ReplayButton.Pause:
                break;
            case ReplayButton.FastForward:
                FFWD(pressed);
                break;
            case ReplayButton.Quit:
                break;
            case ReplayButton.ChangeCamera:
                break;
            case ReplayButton.Share:
                break;
            case ReplayButton.PlayRecording:
                break;
            default:
                break;
        }
    }

    void RRD(bool pressed)
    {
        

        // With the replay paused, holding rewind rewinds and releasing pauses again; started
        // during playback, releasing resumes playback.
        if (pressed)
        {
            panelUI.Rewind();
        }
        else if (before == ReplayState.Playback)
        {
            panelUI.Playback();
        }
        else
        {
            panelUI.Pause();
        }
    }

    void FFWD(bool pressed)
    {
        // Once playback has finished, fast forward ignores both press and release.
        if (ReplayLevelManager.Instance.replayState == ReplayState.PlaybackFinished)
            return;

        if (pressed)
        {
            panelUI.FastForward();
        }
        else if (before == ReplayState.Playback)
        { 
            panelUI.Playback();
        }
        else
        {
            panelUI.Pause();
        }
    }

    void OnClick()
    {
        switch (button)
        {
            case ReplayButton.Record:
                panelUI.StartRecording();
                break;
            case ReplayButton.StopRecording:
                panelUI.StopRecording();
                break;
            case ReplayButton.Rewind:
              
                break;
            case ReplayButton.Playback:
                panelUI.Playback();
                break;
            case ReplayButton.Pause:
                panelUI.Pause();
                break;
            case ReplayButton.FastForward:
               
                break; 
            case ReplayButton.Quit:
                panelUI.Abort();
                break;
            case ReplayButton.Share:
                panelUI.Share();
                break;
            case ReplayButton.ChangeCamera:
                panelUI.ChangeCamera();
                break;
            default:
                break;
        }
    }
}
