/*
 * Drives the replay screen's control panel: it fades the button panel in and out, swaps play and
 * pause, shows record, stop and share buttons, and forwards presses. State comes in through
 * Delegates.OnReplayStateChanged and Delegates.OnRecordingStateChanged, which the panel handles
 * only while it is enabled. Its own handlers raise replay states through the same delegate or call
 * ReplayLevelManager.Instance, so a press comes back in through OnReplayStateChanged. Update then
 * sets button enablement each frame from the manager's recording flags and replayState, after the
 * event handlers. The static Instance lets ShowReplayPanelArea reach the panel.
 */
using UnityEngine;
using Prime31;

public class ReplayPanelUI : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, where each waking panel overwrites it. It stays null until then, which is why
    /// ShowReplayPanelArea checks it before use.
    /// </summary>
    public static ReplayPanelUI Instance;
    [SerializeField]
    private GameObject buttonPanel;
    [SerializeField]

    private GameObject playbackButton;
    [SerializeField]
    private GameObject pausePlaybackButton;


    [SerializeField]
    private GameObject startRecordingButton;
    [SerializeField]
    private GameObject stopRecordingButton;

    [SerializeField]
    private UIButton rewindPlaybackButton;

    [SerializeField]
    private UIButton fwdPlaybackButton;

    [SerializeField]
    private GameObject quitButton;

    [SerializeField]
    private GameObject onRecordingStateObj;
    [SerializeField]
    private GameObject prepareForRecordingObj;

    [SerializeField]
    private GameObject recordingPausedIcon;
    [SerializeField]
    private GameObject recLabel;

    [SerializeField]
    private GameObject shareReplayKitButton;
    [SerializeField]
    private GameObject shareEveryplayButton;

    [SerializeField]
    private GameObject camButton;

    /// <summary>
    /// Every object listed here is switched off each time the panel is enabled.
    /// </summary>
    [SerializeField]
    private GameObject[] deactiveThese;

    /// <summary>
    /// The UIButton components are cached in Awake from the serialized GameObjects.
    /// shareRecordingButtonScript is set again in OnEnable to match whichever share button is made
    /// active.
    /// </summary>
    private UIButton startRecordingButtonScript;
    private UIButton stopRecordingButtonScript;
    private UIButton pausePlaybackButtonScript;
    private UIButton playButtonScript;
    private UIButton shareRecordingButtonScript;
    private UIButton[] buttons;

    /// <summary>
    /// Holds the last state given to OnReplayStateChanged. It is stored only at the end of that
    /// handler, and Update does nothing while it is Initialize or Ready.
    /// </summary>
    public ReplayState replayState;
    public bool isPlaybackFinished;
    /// <summary>
    /// This flag and the two below are copied from ReplayLevelManager in Update. isRecordingStopped
    /// takes the manager's isRecordingAvailable value.
    /// </summary>
    public bool isRecording;
    public bool isRecordingPaused;
    public bool isRecordingStopped;
    public RecordingState recordingState = RecordingState.Stopped;

    /// <summary>
    /// Fades buttonPanel to alpha 1 or 0 over 0.3 s. Showing first cancels any pending HideAuto and
    /// then schedules a new one, after 1.5 s while recording and 2.5 s otherwise, so repeated taps
    /// restart the timer instead of stacking hides. Hiding leaves a pending HideAuto in place.
    /// </summary>
    public void ShowPanel(bool show)
    {
        if (show)
        {
            this.CancelInvoke("HideAuto");
        }

        float target = show == true ? 1 : 0;
        TweenAlpha.Begin(this.buttonPanel, 0.3f, target);
        

        if (show)
        {
            if (this.isRecordingState)
            {
                this.Invoke("HideAuto", 1.5f);
            } else {
				this.Invoke("HideAuto", 2.5f);
			}
        }
    }

    /// <summary>
    /// The timer hides the panel only while recording or in Playback. In Pause or PlaybackFinished
    /// with no recording, the panel stays visible.
    /// </summary>
    private void HideAuto()
    {
        if (this.isRecordingState || this.replayState.Equals(ReplayState.Playback))
        {
            this.ShowPanel(false);
        }
    }

    /// <summary>
    /// True only when a recorder is available and either isRecording (as copied in the last Update)
    /// is set or recordingState is WillStartRecording or Started. Paused counts only while the
    /// manager still reports isRecording.
    /// </summary>
    private bool isRecordingState
    {
        get
        {
            return ReplayLevelManager.Instance.isRecorderAvailable && (this.isRecording || this.recordingState.Equals(RecordingState.WillStartRecording) || this.recordingState.Equals(RecordingState.Started));
        }
    }

    void Awake()
    {
        ReplayPanelUI.Instance = this;

        // GetComponentsInChildren without includeInactive collects only UIButtons on objects that
        // are active at Awake, so EnableAll never reaches buttons that were inactive then.
        this.buttons = this.GetComponentsInChildren<UIButton>();
        this.playButtonScript = playbackButton.GetComponent<UIButton>();
        this.startRecordingButtonScript = startRecordingButton.GetComponent<UIButton>();
        this.stopRecordingButtonScript = stopRecordingButton.GetComponent<UIButton>();
        this.pausePlaybackButtonScript = pausePlaybackButton.GetComponent<UIButton>();
        this.shareRecordingButtonScript = shareEveryplayButton.GetComponent<UIButton>();
    }

    /// <summary>
    /// Starts each enable with every collected button disabled, until a state event or Update turns
    /// them on.
    /// </summary>
    private void OnEnable()
    {
        this.EnableAll(false);

        if (this.deactiveThese.Length > 0)
        {
            for (int i = 0; i < this.deactiveThese.Length; i++)
            {
                this.deactiveThese[i].SetActive(false);
            }
        }

        // This compares exact types, so only a recorder whose runtime type is exactly
        // ReplayKitRecorder gets the ReplayKit share button. Any other type, including a subclass,
        // gets the Everyplay one.
        if (ReplayLevelManager.Instance.recorder.GetType().Equals(typeof(ReplayKitRecorder)))
        {
            this.shareEveryplayButton.SetActive(false);
            this.shareReplayKitButton.SetActive(true);
            this.shareRecordingButtonScript = shareReplayKitButton.GetComponent<UIButton>();
        }
        else
        {
            this.shareReplayKitButton.SetActive(false);
            this.shareEveryplayButton.SetActive(true);
            this.shareRecordingButtonScript = shareEveryplayButton.GetComponent<UIButton>();
        }

        // Each subscription is paired with a removal in OnDisable, so a disabled panel receives no
        // state events and enabling it again does not add a second handler.
        Delegates.OnReplayStateChanged += OnReplayStateChanged;
        Delegates.OnRecordingStateChanged += OnRecordingStateChanged;
    }

    private void OnDisable()
    {
        Delegates.OnReplayStateChanged -= OnReplayStateChanged;
        Delegates.OnRecordingStateChanged -= OnRecordingStateChanged;
    }

    private void HidePrepareForRecording()
    {
        prepareForRecordingObj.SetActive(false);
    }

    /// <summary>
    /// Stores the new state before the branches run, so isRecordingState inside the ShowPanel calls
    /// below already sees it. For example, with Stopped and isRecording false, ShowPanel(true)
    /// schedules the 2.5 s hide.
    /// </summary>
    private void OnRecordingStateChanged(RecordingState _recordingState)
    {
        recordingState = _recordingState;

        if (_recordingState.Equals(RecordingState.WillStartRecording))
        {
            // Cancelling first means several WillStartRecording events in a row give a single 1.8
            // s display of prepareForRecordingObj, counted from the last one.
            this.CancelInvoke("HidePrepareForRecording");
            this.EnableAll(false);
            this.ShowPanel(false);
            recordingPausedIcon.SetActive(false);

            prepareForRecordingObj.SetActive(true);
            this.Invoke("HidePrepareForRecording", 1.8f);
        }
        else if (_recordingState.Equals(RecordingState.Started))
        {
            this.EnableAll(true);
            this.HidePrepareForRecording();
            this.ShowPanel(false);
            onRecordingStateObj.SetActive(true);
            recordingPausedIcon.SetActive(false);
            startRecordingButton.SetActive(false);
            stopRecordingButton.SetActive(true);
            // EnableAll(true) above turned on every button, so share is turned off again here
            // while recording runs.
            stopRecordingButtonScript.isEnabled = true;
            shareRecordingButtonScript.isEnabled = false;
        }
        else if (_recordingState.Equals(RecordingState.WillStopRecording))
        {
            this.onRecordingStateObj.SetActive(false);
            this.recordingPausedIcon.SetActive(false);
            // The stop button stays visible but disabled until Stopped arrives, which enables it
            // again and swaps it for the start button.
            this.stopRecordingButtonScript.isEnabled = false;
            this.ShowPanel(true);
        }
        else if (_recordingState.Equals(RecordingState.Stopped))
        {
            this.onRecordingStateObj.SetActive(false);
            this.recordingPausedIcon.SetActive(false);
            this.stopRecordingButtonScript.isEnabled = true;
            this.stopRecordingButton.SetActive(false);
            this.startRecordingButtonScript.isEnabled = true;
            this.startRecordingButton.SetActive(true);
            this.shareRecordingButtonScript.isEnabled = true;
            this.ShowPanel(true);
        }
        else if (_recordingState.Equals(RecordingState.WillPauseRecording) || _recordingState.Equals(RecordingState.Paused))
        {
            // Both pause states keep stop visible and hide start, and the share button stays
            // disabled.
            this.recordingPausedIcon.SetActive(true);
            this.stopRecordingButtonScript.isEnabled = true;
            this.stopRecordingButton.SetActive(true);
            this.startRecordingButtonScript.isEnabled = true;
            this.startRecordingButton.SetActive(false);
            this.shareRecordingButtonScript.isEnabled = false;
            this.ShowPanel(true);
        }
        recordingState = _recordingState;
    }

    /// <summary>
    /// Update sets several of these same buttons again every frame, so this mostly matters while
    /// Update returns early in Initialize or Ready.
    /// </summary>
    void EnableAll(bool enable)
    {
        foreach (UIButton btn in this.buttons)
        {
            btn.isEnabled = enable;
        }
    }

    /// <summary>
    /// Works in two passes. The first sets enablement: Initialize, Ready and Aborted disable every
    /// button, and any other state enables them all. The second sets panel visibility and the play
    /// or pause swap. For example, Pause enables all buttons, shows the panel and shows the play
    /// button. replayState is assigned last, so HideAuto timers read the new value.
    /// </summary>
    void OnReplayStateChanged(ReplayState _state)
    {
        if (_state.Equals(ReplayState.Initialize))
        {
            ShowPlayButton(true);
            this.ShowPanel(true);
            this.EnableAll(false);
        }
        else if (_state.Equals(ReplayState.Ready))
        {
            this.ShowPlayButton(true);
            this.ShowPanel(false);
            this.EnableAll(false);
        }
        else if (_state.Equals(ReplayState.Aborted))
        {
            this.EnableAll(false);
        }
        else
        {
            this.EnableAll(true);
        }


        if (_state.Equals(ReplayState.Playback))
        {
            this.ShowPanel(false);
            this.ShowPlayButton(false);
        }
        else if (_state.Equals(ReplayState.Pause))
        {
            this.ShowPanel(true);
            this.ShowPlayButton(true);
        }
        else if (_state.Equals(ReplayState.PlaybackFinished))
        {
            this.ShowPanel(true);
            this.ShowPlayButton(true);
        }
        else if (_state.Equals(ReplayState.Rewind) || _state.Equals(ReplayState.FastForward))
        {
            this.ShowPanel(true);
        }

        this.replayState = _state;
    }

    /// <summary>
    /// Keeps exactly one of the play and pause objects active.
    /// </summary>
    private void ShowPlayButton(bool show)
    {
        this.playbackButton.SetActive(show);
        this.pausePlaybackButton.SetActive(!show);
    }


    /// <summary>
    /// False only when a recorder is available, its type is exactly ReplayKitRecorder and a
    /// recording is in progress. Update uses it to disable the pause playback button in that case.
    /// </summary>
    private bool canPauseRecording
    {
        get
        {
            if (!ReplayLevelManager.Instance.isRecorderAvailable)
            {
                return true;
            }
            if (ReplayLevelManager.Instance.recorder.GetType() != typeof(ReplayKitRecorder))
            {
                return true;
            } else if (!this.isRecordingState) {
				return true;
			}


            return false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (replayState.Equals(ReplayState.Initialize) || replayState.Equals(ReplayState.Ready))
        {
            return;
        }

        this.isRecording = ReplayLevelManager.Instance.isRecording;
        this.isRecordingPaused = ReplayLevelManager.Instance.isRecordingPaused;
        this.isRecordingStopped = ReplayLevelManager.Instance.isRecordingAvailable;

        // Share is enabled only when the manager reports a finished recording and the panel is
        // neither recording nor paused.
        this.shareRecordingButtonScript.isEnabled = this.isRecordingStopped && !this.isRecording && !this.isRecordingPaused;

        // With no recorder, the start button is shown but disabled and the stop button is hidden.
        if (!ReplayLevelManager.Instance.isRecorderAvailable)
        {
            this.startRecordingButton.SetActive(true);
            this.startRecordingButtonScript.isEnabled = false;


            this.stopRecordingButtonScript.isEnabled = false;

            this.stopRecordingButton.SetActive(false);
        }
        else
        {
            this.startRecordingButton.SetActive(!this.isRecording);
            this.startRecordingButtonScript.isEnabled = true;

            this.stopRecordingButtonScript.isEnabled = true;
            this.stopRecordingButton.SetActive(this.isRecording || this.isRecordingPaused);
        }

        // Per-frame enablement by replayState. For example, in Rewind play is off, rewind is on
        // unless recording, and fast-forward is off because Rewind is not in its list.
        this.playButtonScript.isEnabled = this.replayState.Equals(ReplayState.Pause) || this.replayState.Equals(ReplayState.PlaybackFinished);
        this.pausePlaybackButtonScript.isEnabled = this.replayState.Equals(ReplayState.Playback) && !this.replayState.Equals(ReplayState.PlaybackFinished) && this.canPauseRecording;
        this.rewindPlaybackButton.isEnabled = (this.replayState.Equals(ReplayState.Playback) || this.replayState.Equals(ReplayState.Pause) || this.replayState.Equals(ReplayState.PlaybackFinished) || this.replayState.Equals(ReplayState.Rewind)) && !this.isRecordingState;
        this.fwdPlaybackButton.isEnabled = (this.replayState.Equals(ReplayState.Playback) || this.replayState.Equals(ReplayState.Pause) || this.replayState.Equals(ReplayState.FastForward)) && !this.replayState.Equals(ReplayState.PlaybackFinished) && !this.isRecordingState;

        // This runs last and replaces the start-button value set above. It turns start off while
        // recording, rewinding or fast-forwarding, or when there is no recorder.
        this.startRecordingButtonScript.isEnabled = !this.isRecordingState && !this.replayState.Equals(ReplayState.Rewind) && !this.replayState.Equals(ReplayState.FastForward) && ReplayLevelManager.Instance.isRecorderAvailable;
    }

    public void Playback()
    {
        // The delegate is invoked directly, so this panel's own OnReplayStateChanged runs along
        // with any other subscribers.
        Delegates.OnReplayStateChanged(ReplayState.Playback);
    }

    public void Pause()
    {
        Delegates.OnReplayStateChanged(ReplayState.Pause);
        // Pausing playback also asks the manager to pause recording.
        ReplayLevelManager.Instance.WillPauseRecording();
    }

    public void Rewind()
    {
        // Rewind is ignored while recording. This one and FastForward below are the only
        // replay-state changes that this check blocks.
        if (!this.isRecordingState)
        {
            Delegates.OnReplayStateChanged(ReplayState.Rewind);
        }
    }

    public void FastForward()
    {
        if (!this.isRecordingState)
        {
            Delegates.OnReplayStateChanged(ReplayState.FastForward);
        }
    }

    /// <summary>
    /// Does nothing if a recording is already under way. From PlaybackFinished, it raises Playback
    /// and then Pause: the first hides the panel and shows the pause button, and the second shows
    /// the panel and the play button again. Either path ends paused before RecordingWillStart is
    /// called.
    /// </summary>
    public void StartRecording()
    {
        if (this.isRecordingState)
        {
            return;
        }

        if( replayState.Equals(ReplayState.PlaybackFinished) )
        {
            this.Playback();
            Delegates.OnReplayStateChanged(ReplayState.Pause);
            ReplayLevelManager.Instance.RecordingWillStart();
        } else
        {
            Delegates.OnReplayStateChanged(ReplayState.Pause);
            ReplayLevelManager.Instance.RecordingWillStart();
        }
    }

    void StartRecordingAuto()
    {
    }

    public void StopRecording()
    {
        // Accepts a stop while recording or while paused. This method does not change any widgets
        // itself.
        if (this.isRecordingState || this.isRecordingPaused)
        {
            ReplayLevelManager.Instance.RecordingWillStop();

        }
    }

    public void Abort()
    {
        // Aborted makes OnReplayStateChanged disable every collected button.
        Delegates.OnReplayStateChanged(ReplayState.Aborted);
    }

    public void Share()
    {
        ReplayLevelManager.Instance.RecordingWillShare();
    }

    public void ChangeCamera()
    {
        ReplayLevelManager.Instance.ChangeCamera();
    }
}
