using UnityEngine;

public class RestoreButton : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	/// <summary>
	/// Asks the platform manager to restore earlier in-app purchases.
	/// </summary>
	public void OnClick() {
		PlatformMgr.getInstance().RestoreIAP();
	}
}
