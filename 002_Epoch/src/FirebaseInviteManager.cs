using UnityEngine;

// Invites are not sent in this build (InviteFriendsButton shows a video instead), so no prompt is left to stop but this component.
public class FirebaseInviteManager : MonoBehaviour
{
	public static FirebaseInviteManager Instance;

	void Awake()
	{
		Instance = this;
	}

	public void Disable()
	{
		enabled = false;
	}
}
