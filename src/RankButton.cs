/*
 * Toggles the leaderboard panel, loading the list for the current game mode when opening, and
 * ignores further clicks for one second after each accepted click.
 */
using UnityEngine;

public class RankButton : MonoBehaviour {

	public RankMgr rankMgr;
	public TrackMgr trackMgr;
	private bool touchEnabled = true;
	
	// Use this for initialization
	void Start () {
	
	}
	
	public void OnClick() {
		if (!touchEnabled) {
			return;
		}
		touchEnabled = false;
		// enableTouch re-arms the button one second later.
		Invoke("enableTouch", 1);
		
		if (rankMgr.isShow) {
			rankMgr.isShow = false;
			rankMgr.gameObject.transform.parent.gameObject.SetActive(false);
		} else {
			rankMgr.isShow = true;
			rankMgr.gameObject.transform.parent.gameObject.SetActive(true);
			if (trackMgr.mode == EGameMode.GAME_MODE_SINGLE) {
				rankMgr.ShowHighScore();
			} else {
				rankMgr.ShowYiQuHighScore();
			}
		}
	}

	private void enableTouch() {
		touchEnabled = true;
	}
}
