/*
 * Handles the popup's confirm click by reading the message text currently shown and comparing it
 * with localized strings to choose rating, opening the store or starting the game. The exit
 * message quits the app; every other path closes the dialog and sets time scale to 1.
 */
using UnityEngine;

public class ConfirmButton : MonoBehaviour {

	public GameObject confirmBg;
	
	public UIMgr uiMgr;
	public StoreUI storeUI;
	public TrackMgr trackMgr;
	
	
	// Use this for initialization
	void Start () {
		
		
	}
	
	public void OnClick()
	{
		// Takes the first UILabel found under confirmBg, so that label must be the one holding the
		// message.
		string text = confirmBg.GetComponentInChildren<UILabel> ().text;
		
		if (text == TextMgr.getInstance().getText ("STR_RATE_PLEASE")) {
			PlatformMgr.getInstance().ShowRate();
            GameController.getInstance().setIsRating(true);
            GameController.getInstance().setTodayRated(true);
		} else if (text == TextMgr.getInstance().getText ("NOT_ENOUGH_BADMINTON_BUY")) {
			uiMgr.hide();
			storeUI.show ();
		}
		else if (text == TextMgr.getInstance().getText ("NOT_ENOUGH_BADMINTON_START_GAME")) {

			uiMgr.hide();
			trackMgr.StartGameImmediately();
		}
		else if( text == TextMgr.getInstance().getText("EXIT_GAME") ){
			Application.Quit ();
			// The early return skips closing the popup and resetting timeScale.
			return;
		}
		
		
		confirmBg.SetActive (false);
		Time.timeScale = 1;  
		
	}
}
