using UnityEngine;

public class RateButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// Delegates to the platform manager; the button keeps no state.
	/// </summary>
	public void OnClick() {
		PlatformMgr.getInstance().ShowRate();
	}
}
