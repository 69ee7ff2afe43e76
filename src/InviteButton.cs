using UnityEngine;

/// <summary>
/// Opens the platform friend-invite screen when clicked.
/// </summary>
public class InviteButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	public void OnClick()
	{
		PlatformMgr.getInstance ().ShowInviteFriend ();
	}
}
