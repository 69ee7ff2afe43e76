/*
 * Shares either the app itself or an image, depending on the shareApp flag set on each instance.
 */
using UnityEngine;

public class ShareButton : MonoBehaviour {
	public bool shareApp;
	// Use this for initialization
	void Start () {
		
	}
	
	public void OnClick() {
		if (shareApp) {
			PlatformMgr.getInstance().ShareApp();
		} else {
			PlatformMgr.getInstance().ShareImg();
		}
	}
}
