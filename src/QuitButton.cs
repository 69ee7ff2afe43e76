/*
 * Ends the current round through trackMgr, then hides this button.
 */
using UnityEngine;

public class QuitButton : MonoBehaviour {

	public TrackMgr trackMgr;

	void Start () {
	}
	
	public void OnClick() {
		trackMgr.ForceGameOver();
		gameObject.SetActive(false);
	}
}
