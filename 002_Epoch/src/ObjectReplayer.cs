/*
 * Plays a recorded ReplayObject back on a vehicle by moving a local clock through the parallel
 * snapshots and times lists. Each frame it applies a blend of the two snapshots on either side of
 * that clock. Replay state events arrive in OnReplayStateChanged, which calls a Prepare or control
 * method and sets state. Update then acts on state each frame, either holding the last applied
 * pose or advancing with Playback, FFWD or RWD. PrepareReplay must load data before anything
 * plays, and the player's replayer broadcasts PlaybackFinished through Delegates.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectReplayer : MonoBehaviour
{

	[SerializeField]
	private ReplayState state;

	private bool isPlayer;
	private float myTime;
	private float deltaTime;

	private List<Snapshot> snapshots = new List<Snapshot>();
	private List<float> times = new List<float>();
	private	Transform trans;
	private	Rigidbody rigid;
	private Material m_mat;
	/// <summary>
	/// After a forward step this cursor indexes laterSnapshot; after a backward step it indexes
	/// earlierSnapshot.
	/// </summary>
	private int replayInd;
	private bool canReplay;
	private bool canRewind;

	private Snapshot earlierSnapshot;
	private Snapshot laterSnapshot;
	private Snapshot interpolatedSnapshot;
	private float laterTime;
	private float earlierTime;
	/// <summary>
	/// Replay speed on top of Time.timeScale: 1 for playback, 2 for fast-forward and rewind.
	/// </summary>
	private float timeScale = 1f;
	private ReplayObject replayObject;
	private Snapshot lastSnapshot;

	private VehicleController vehicleController;
	private RecordingState recordingState;

	/// <summary>
	/// These getters cache their component on first use.
	/// </summary>
	private Transform m_Transform {
		get {
			if( trans == null ){
				trans = transform;
			}
			
			return trans;
		}
	}

	private Rigidbody m_Rigidbody {
		get {
			if( rigid == null ){
				rigid = GetComponent<Rigidbody>();
			}
			
			return rigid;
		}
	}

	private Material mat
	{
		get
		{
			if(m_mat == null){
				m_mat = GetComponentInChildren<MeshRenderer>().sharedMaterial;
			}

			return m_mat;
		}
	}

	private bool isGhost{
		get
		{
			return gameObject.tag.Equals("Ghost");
		}
	}

	private float unscaledDeltaTime
	{
		get
		{
			if( Time.frameCount <= 2 ){
				return 0.02f;
			}
			
			return Mathf.Min(Time.unscaledDeltaTime, Time.maximumDeltaTime);
		}
	}

	/// <summary>
	/// Pose, velocities, steering and dust are blended, while pedal states take the target's
	/// values. Unity's Lerp functions clamp t to 0..1, so a clock still before earlierTime pins the
	/// pose to from.
	/// </summary>
	protected Snapshot LerpSnapshots(Snapshot from, Snapshot to, float t)
	{
		Snapshot shot = new Snapshot();
		
		shot.position = Vector3.Lerp(from.position, to.position, t);
		shot.rotation = Quaternion.Lerp(from.rotation, to.rotation, t);
		shot.gasPressed = to.gasPressed;
		shot.footbrakePressed = to.footbrakePressed;
		shot.handbrakePressed = to.handbrakePressed;
		shot.velocity = Vector3.Lerp(from.velocity, to.velocity, t);
		shot.angularVelocity = Vector3.Lerp(from.angularVelocity, to.angularVelocity, t);
		shot.steering = Mathf.Lerp(from.steering, to.steering, t);		

		if( isPlayer )
		{
			shot.dustValue = Mathf.Lerp(from.dustValue, to.dustValue, t);
		}
		
		return shot;
		
	}

	/// <summary>
	/// Writes pose, inputs and rigidbody velocities together, so physics continues from the
	/// replayed motion. The snapshot is kept so the holding states in Update can apply it again.
	/// </summary>
	protected void ApplySnapshot(Snapshot snapshot)
	{
		m_Transform.position = snapshot.position;
		m_Transform.rotation = snapshot.rotation;

		if(vehicleController == null)
		{
			vehicleController = GetComponent<VehicleController>();
		}

		vehicleController.gasPressed = snapshot.gasPressed;
		vehicleController.footbrakePressed = snapshot.footbrakePressed;
		vehicleController.handbrakePressed = snapshot.handbrakePressed;
		vehicleController.steering = snapshot.steering;
		
		m_Rigidbody.velocity = snapshot.velocity;
		m_Rigidbody.angularVelocity = snapshot.angularVelocity;

		if( isPlayer && mat != null){
			mat.SetFloat("_DustValue", snapshot.dustValue);
		}

		lastSnapshot = snapshot;
	}

	/// <summary>
	/// Steps the pair forward: earlier becomes snapshots[replayInd], later the next one, and the
	/// cursor moves up. At the last index it returns false with earlier set to the final snapshot
	/// and later left unchanged.
	/// </summary>
	protected bool TryFindNextSnapshot()
	{
		if (snapshots.Count < 1){
			return false;
		}
		
		earlierSnapshot = snapshots[replayInd];
		earlierTime = times [replayInd];

		if( replayInd + 1 >= snapshots.Count ){				
			return false;
		}

		laterSnapshot = snapshots[replayInd + 1];		
		laterTime = times [replayInd + 1];

		replayInd++;
		
		return true;
	}	

	/// <summary>
	/// The backward mirror of TryFindNextSnapshot; at index 0 it returns false with later set to
	/// the first snapshot.
	/// </summary>
	protected bool TryFindEarlierSnapshot(){
		
		if (snapshots.Count < 1){
			return false;
		}		

		laterSnapshot = snapshots[replayInd];
		laterTime = times [replayInd];

		if( replayInd - 1 < 0 )
		{						
			return false;
		}

		earlierSnapshot = snapshots[replayInd - 1];		
		earlierTime = times [replayInd - 1];		
		
		replayInd--;
		
		return true;
	}

	void OnEnable(){
		Delegates.OnReplayStateChanged += OnReplayStateChanged;
		Delegates.OnRecordingStateChanged += OnRecordingStateChanged;
	}

	void OnDisable()
	{
		Delegates.OnReplayStateChanged -= OnReplayStateChanged;
		Delegates.OnRecordingStateChanged -= OnRecordingStateChanged;

		// OnDisable also runs outside play mode, and there the serialized state is left alone.
		if( Application.isPlaying ){
			state = ReplayState.Initialize;
		}
	}
	

	void OnRecordingStateChanged(RecordingState _recordingState)
	{
		recordingState = _recordingState;
		if( _recordingState.Equals(RecordingState.WillShareRecording) ){

			// Sharing a recording pauses every replayer not yet finished, and the player one also broadcasts Pause.
			if (state != ReplayState.PlaybackFinished)
				state = ReplayState.Pause;
			vehicleController.Pause( true );

			if (isPlayer && (state != ReplayState.PlaybackFinished))
			{				
				
				Delegates.OnReplayStateChanged( ReplayState.Pause );
			}			
		}
	}


	void OnReplayStateChanged(ReplayState _state)
	{						

		if ( _state == ReplayState.Initialize && isGhost )
		{
			
		}

		if ( _state == ReplayState.Playback ) {		
			StartPlayback ();
		} else if (  _state == ReplayState.Pause ) 
		{		
			CancelInvoke ("DoPlaybackMode");
			Pause ();		
			state = ReplayState.Pause;
		} else if ( _state == ReplayState.Rewind ) {
			
			// The state is set here even when PrepareRWD returns early, and timeScale then keeps
			// its previous value.
			PrepareRWD ();
			state = ReplayState.Rewind;
		} else if ( _state == ReplayState.FastForward )
		{			
			
			PrepareFFWD();
			state = ReplayState.FastForward;
		} else if ( _state == ReplayState.Stop )
		{
			Stop();
			state = ReplayState.Stop;
		} else if( _state == ReplayState.Aborted)
		{
			Abort();
			state = ReplayState.Aborted;
		} else if( _state == ReplayState.PlaybackFinished)
		{
			if(state == ReplayState.Rewind){				
				
			}

			// Only a replayer on its last snapshot becomes finished. With 50 snapshots, cursor 30
			// keeps Playback and cursor 49 finishes.
			if( replayInd < snapshots.Count - 1)
			{
				state = ReplayState.Playback;
			}
			else{
				state = ReplayState.PlaybackFinished;			
			}		
		}
		else{
			state = _state;
		}		
	}

	/// <summary>
	/// Plays the data already loaded again; with none loaded, the object is hidden instead.
	/// </summary>
	public void Restart()
	{
		if( replayObject == null )
		{
			gameObject.SetActive(false);
			return;
		}
		
		PrepareReplay();
	}

	void Update(){

		deltaTime = unscaledDeltaTime * Time.timeScale;

		if( !enabled ){
			return;
		}
		
		// Initialize, Ready, Pause and Aborted apply the last pose each frame with motion and
		// pedals cleared, so the rigidbody cannot drift. Pause and Aborted also pause the vehicle
		// controller.
		if( state == ReplayState.Initialize ){
			if(lastSnapshot != null){
				ResetLastSnapshot();
				ApplySnapshot(lastSnapshot);
			}
			return;
		}
		
		if( state == ReplayState.Ready)
		{
			if(lastSnapshot != null){
				ResetLastSnapshot();
				ApplySnapshot(lastSnapshot);
			}
			return;
		}
		
		
		if( state == ReplayState.Aborted ){

			vehicleController.Pause( true );

			if(lastSnapshot != null)
			{
				ResetLastSnapshot();
				ApplySnapshot(lastSnapshot);
			}			
			
			return;
		}		

		// Stop applies the last snapshot unchanged, velocities included.
		if( state == ReplayState.Stop ){
			if(lastSnapshot != null){
				ApplySnapshot(lastSnapshot);
			}
			
			return;
		}

		
		if( state == ReplayState.Pause ){

			vehicleController.Pause( true );

			if(lastSnapshot != null){
				ResetLastSnapshot();
				ApplySnapshot(lastSnapshot);
			}
			
			return;
		}		
		
		if( state == ReplayState.PlaybackFinished ){
			// A finished replayer holds its pose only while its cursor is on the last snapshot.
			if(replayInd == snapshots.Count - 1 && lastSnapshot != null){
				ResetLastSnapshot();
				ApplySnapshot(lastSnapshot);
			}
			return;
		}

	 	if( state == ReplayState.Playback ){
			Playback ();			
		} else if( state == ReplayState.FastForward ) {
			FFWD ();
		} else if ( state == ReplayState.Rewind ) {			
			RWD();
		}
	}

	/// <summary>
	/// Keeps pose and steering but clears motion and pedals on the stored snapshot.
	/// </summary>
	private void ResetLastSnapshot()
	{
		lastSnapshot.velocity = Vector3.zero;
		lastSnapshot.angularVelocity = Vector3.zero;
		lastSnapshot.gasPressed = false;
		lastSnapshot.footbrakePressed =false;
		lastSnapshot.handbrakePressed = false;
	}

	/// <summary>
	/// From any state other than PlaybackFinished, Aborted or Stop it resumes at normal speed from
	/// the current clock. From those three it resets the clock and cursor, places the vehicle on
	/// the first snapshot, and switches to Playback only after 1 s through DoPlaybackMode.
	/// </summary>
	public void StartPlayback()
	{
		vehicleController.Pause ( false );

		// Drops a pending switch, so repeated requests don't stack delayed state changes.
		CancelInvoke ("DoPlaybackMode");

		if (state == ReplayState.Rewind){
			
		}
		else if (state == ReplayState.FastForward){
			
		}
		
		
		if (state != ReplayState.PlaybackFinished && state != ReplayState.Aborted && state != ReplayState.Stop) {
			
			timeScale = 1f;			
			state = ReplayState.Playback;	
			return;
		}

		timeScale = 1f;
		
		replayInd = 0;
		laterTime = 0;
		earlierTime = 0;
		myTime = 0;
		
		if( snapshots.Count > 1 )
		{
			Custom.DebugLog(gameObject.name + " Playback yeni baştan başlıyor, konumlandır");
			ApplySnapshot(snapshots[0]);
		}

		Invoke("DoPlaybackMode", 1f);
	}

	void DoPlaybackMode()
	{
		state = ReplayState.Playback;
	}

	/// <summary>
	/// A null argument reuses the stored replayObject, which is how Restart works. The object is
	/// placed on the first snapshot, but with fewer than two snapshots there is nothing to blend,
	/// so it is hidden again.
	/// </summary>
	public void PrepareReplay(ReplayObject _replayObject = null)
	{

		if( vehicleController == null )
		{
			vehicleController = GetComponent<VehicleController>();
		}
		
		vehicleController.Pause ( false );
		replayInd = 0;
		laterTime = 0;
		earlierTime = 0;
		myTime = 0;

		gameObject.SetActive(true);

		if( _replayObject != null )
		{
			replayObject = new ReplayObject();
			replayObject = _replayObject;
		}
		
		snapshots = replayObject.snapshots;
		times = replayObject.times;
		isPlayer = replayObject.racerType == RacerType.Player;
		
		timeScale = 1f;
		
		if( snapshots.Count > 1)
		{
			Custom.DebugLog(gameObject.name + " Playback yeni baştan başlıyor, konumlandır");
			ApplySnapshot( snapshots [0] );			
		}
		else
		{
			Custom.DebugLog(gameObject.name + "Playback verisi yok objeyi gizle");

			gameObject.SetActive(false);
		}
		
	}
	/// <summary>
	/// Each frame crosses at most one snapshot boundary, because the pair steps forward only once
	/// when the clock passes laterTime. On the first frame, with clock and laterTime both 0, it
	/// steps to snapshots 0 and 1.
	/// </summary>
	protected void Playback(){	

		if (state == ReplayState.PlaybackFinished) {
			return;
		}

		myTime += deltaTime * timeScale;
		
		if (myTime >= laterTime){
			
			canReplay = TryFindNextSnapshot();

			
			// At the end the final pose is applied, and only the player's replayer broadcasts
			// PlaybackFinished.
			if(!canReplay)
			{
				interpolatedSnapshot = laterSnapshot;
				ApplySnapshot( interpolatedSnapshot );
				
				if( isPlayer)
				{					
					Delegates.OnReplayStateChanged( ReplayState.PlaybackFinished );
				}				
				
			}
			
		}

		if (canReplay){
			
			// This is the fraction of the way from earlierTime to laterTime. With earlier 0.2,
			// later 0.4 and clock 0.25, t = (0.2-0.25)/(0.2-0.4) = 0.25.
			float t = (earlierTime - myTime) / (earlierTime - laterTime);
			
			interpolatedSnapshot = LerpSnapshots(earlierSnapshot, laterSnapshot, t );

			// In fast-forward the pose is set directly with motion and pedals cleared, so physics
			// adds nothing between frames.
			if(state == ReplayState.FastForward)
			{
				interpolatedSnapshot.velocity = Vector3.zero;
				interpolatedSnapshot.angularVelocity = Vector3.zero;
				interpolatedSnapshot.gasPressed = false;
				interpolatedSnapshot.handbrakePressed = false;
				interpolatedSnapshot.footbrakePressed = false;
			}
						
			ApplySnapshot( interpolatedSnapshot );
		}
	}

	protected void Pause(){				

		if (state == ReplayState.Rewind){
			
		}
		else if (state == ReplayState.FastForward){
			
		}

		// Only moving states become Pause here; OnReplayStateChanged sets Pause afterwards in any
		// case.
		if (state == ReplayState.Playback || state == ReplayState.Rewind || state == ReplayState.FastForward) {
			state = ReplayState.Pause;
		}
	}

	protected void PrepareRWD()
	{
		// Rewind takes effect only from Playback, PlaybackFinished or Pause, at double speed.
		if ( state != ReplayState.Playback && state != ReplayState.PlaybackFinished && state != ReplayState.Pause)
			return;

		vehicleController.Pause ( false );
		timeScale = 2f;

		state = ReplayState.Rewind;
	}

	/// <summary>
	/// Runs the clock backwards and steps back one snapshot when the clock falls to earlierTime. At
	/// the first snapshot, clock and cursor return to 0 and the vehicle sits on snapshots[0]; later
	/// frames take this branch again and hold it there.
	/// </summary>
	protected void RWD(){

		myTime -= deltaTime * timeScale;
		
		if (myTime <= earlierTime){
			
			canRewind = TryFindEarlierSnapshot();
			
			if(!canRewind)
			{
				
				timeScale = 1f;				
				replayInd = 0;
				laterTime = 0;
				earlierTime = 0;
				myTime = 0;
				
				if( snapshots.Count > 1 )
				{
					Custom.DebugLog(gameObject.name + " Rewind ile başa gelindi,");
					ApplySnapshot ( snapshots [0] );
					
				}
			}
			
		} else {
			// Between steps snapshots[replayInd] is applied first, and the blended pose below
			// replaces it in the same frame while canRewind is true.
			ApplySnapshot ( snapshots [replayInd] );
		}

		if (canRewind){
			
			// With later 0.4, earlier 0.2 and clock 0.35, t = 0.05/0.2 = 0.25, a quarter of the
			// way back toward earlier.
			float t = (laterTime - myTime) / (laterTime - earlierTime);
			
			interpolatedSnapshot = LerpSnapshots(laterSnapshot, earlierSnapshot, t);
			
			interpolatedSnapshot.velocity = Vector3.zero;
			interpolatedSnapshot.angularVelocity = Vector3.zero;
			interpolatedSnapshot.gasPressed = false;
			interpolatedSnapshot.handbrakePressed = false;
			interpolatedSnapshot.footbrakePressed = false;
			
			ApplySnapshot( interpolatedSnapshot );
		}
	}

	protected void PrepareFFWD()
	{
		vehicleController.Pause (false);

		// The vehicle is unpaused even when finished, but speed and state are then left unchanged.
		if (state == ReplayState.PlaybackFinished)
			return;

		timeScale = 2f;
		state = ReplayState.FastForward;

	}
	/// <summary>
	/// Fast-forward is Playback at timeScale 2; Playback itself checks state to clear motion.
	/// </summary>
	protected void FFWD()
	{
		Playback ();
	} 

	/// <summary>
	/// Stop and Abort only set state and normal speed, and Update then holds the pose.
	/// </summary>
	protected void Stop()
	{
		state = ReplayState.Stop;
		timeScale = 1f;		
	}

	protected void Abort()
	{
		state = ReplayState.Aborted;
		timeScale = 1f;		
	}

}
