/*
 * Registers itself with the GameController singleton so other code can reach it, then writes
 * counts from that controller into labels and drives one shared confirmation popup. Each show
 * method activates confirmBg, plays its TweenScale forward and puts a message into confirmLabel.
 * ConfirmButton later compares that text with localized strings to choose an action, so the
 * message texts must stay distinct from each other. Two prompts pause play by setting
 * Time.timeScale to 0, and ConfirmButton sets it back to 1 when the dialog closes. The hint
 * button's visibility follows flags held by the controller.
 */
using UnityEngine;

public class BadmintonCountUI : MonoBehaviour {

	public UILabel badmintonCountLabel;
	public UILabel perfectCountLabel;

	public GameObject confirmBg;
	public GameObject confirmButton;
	public GameObject cancelButton;
	public GameObject confirmLabel;

	public GameObject quitButton;
	public GameObject hintButton;

	/// <summary>
	/// Static, so the speed saved before the exit prompt paused the game is shared across
	/// instances; in this class only showConfirmExitGame writes it.
	/// </summary>
	public static float preTimeScale = 1;
	void Awake()
	{
		// Registering in Awake makes the reference available before any Start method runs, so
		// controller code that runs in Start can already call these methods.
		GameController.getInstance().badmintonCountUI = this;
	}

	// Use this for initialization
	void Start () {
	
	}

	public void setBadmintonCount()
	{
		// Unlimited mode shows the five-digit maximum instead of the real count. The "{0:00000}"
		// format zero-pads rather than truncates, so 42 displays as 00042.
		if (GameController.getInstance().isUnlimited())
			badmintonCountLabel.text = string.Format("{0:00000}", 99999);
		else
			badmintonCountLabel.text = string.Format("{0:00000}", GameController.getInstance().getBadmintonCount());
	}
	public void setPerfectCount()
	{
		// Two-digit zero padding, so a perfect count of 7 shows as 07.
		perfectCountLabel.text = string.Format("{0:00}", GameController.getInstance().getPerfectCount());
	}
	public void showConfirmBadmintonCount(int count)
	{
		confirmBg.SetActive (true);
		confirmBg.GetComponent<TweenScale> ().PlayForward ();
		// The parts are joined with no spaces: STR_GET text, then the count, then STR_GOLD text.
		// ConfirmButton matches none of its keys for this message, so confirming only closes the
		// dialog.
		confirmLabel.GetComponent<UILabel>().text = TextMgr.getInstance().getText("STR_GET") + count + TextMgr.getInstance().getText("STR_GOLD");

	}
	public void showConfirmStartGame()
	{
		confirmBg.SetActive (true);
		confirmBg.GetComponent<TweenScale> ().PlayForward ();
		confirmLabel.GetComponent<UILabel>().text = TextMgr.getInstance().getText("NOT_ENOUGH_BADMINTON_START_GAME");

	}
	
	/// <summary>
	/// If the given text equals one of the localized strings ConfirmButton checks, confirming runs
	/// that string's action.
	/// </summary>
	public void showConfirmText(string text)
	{
		

		confirmBg.SetActive (true);
		confirmBg.GetComponent<TweenScale> ().PlayForward ();
		confirmLabel.GetComponent<UILabel>().text = text;
		
	}

	public void showConfirmUnlimitedBadminton()
	{
		
		confirmBg.SetActive (true);
		confirmBg.GetComponent<TweenScale> ().PlayForward ();
		confirmLabel.GetComponent<UILabel>().text = TextMgr.getInstance().getText("STR_GET") + TextMgr.getInstance().getText("STR_UNLIMITED");
		
	}
	
	public void showNotEnoughBadmintonAtStart()
	{

        
		confirmBg.SetActive (true);
        confirmBg.GetComponent<TweenScale>().PlayForward();
		// This text is the one ConfirmButton maps to hiding the main UI and opening the store.
		confirmLabel.GetComponent<UILabel>().text = TextMgr.getInstance().getText("NOT_ENOUGH_BADMINTON_BUY");

	}

	public void showConfirmNotEnoughBadminton()
	{


        confirmBg.SetActive(true);
        confirmBg.GetComponent<TweenScale>().PlayForward();
        confirmLabel.GetComponent<UILabel>().text = TextMgr.getInstance().getText("NOT_ENOUGH_BADMINTON");

		// Pauses without saving the previous scale; closing through ConfirmButton sets timeScale
		// to 1 whatever it was before.
		Time.timeScale = 0;  
	}

	public void showConfirmExitGame()
	{
		
		
		confirmBg.SetActive (true);
		confirmBg.GetComponent<TweenScale> ().PlayForward ();
		confirmLabel.GetComponent<UILabel>().text = TextMgr.getInstance().getText("EXIT_GAME");
		
		// Saved before pausing, so the value is the speed in effect when the prompt opened.
		preTimeScale = Time.timeScale;
		Time.timeScale = 0;  
	}

	public void showLocked()
	{
		confirmBg.SetActive (true);
		confirmBg.GetComponent<TweenScale> ().PlayForward ();
		confirmLabel.GetComponent<UILabel>().text = TextMgr.getInstance().getText("LOCKED");
	}

    public void showConfirmIAPFailed()
    {
        confirmBg.SetActive (true);
		confirmBg.GetComponent<TweenScale> ().PlayForward ();
		confirmLabel.GetComponent<UILabel>().text = TextMgr.getInstance().getText("STR_IAP_FAILED");
	}

    public void showConfirmRate()
    {
        confirmBg.SetActive (true);
        confirmBg.GetComponent<TweenScale> ().PlayForward ();
        confirmLabel.GetComponent<UILabel>().text = TextMgr.getInstance().getText("STR_RATE_PLEASE");
    }

    public void showConfirmRated()
    {
        confirmBg.SetActive (true);
        confirmBg.GetComponent<TweenScale> ().PlayForward ();
        confirmLabel.GetComponent<UILabel>().text = TextMgr.getInstance().getText("STR_RATED_REWARD");
    }

    public void showConfirmShare(string text)
    {
        confirmBg.SetActive (true);
        confirmBg.GetComponent<TweenScale> ().PlayForward ();
        confirmLabel.GetComponent<UILabel>().text = text;
    }

    public void showQuitButton()
	{
		quitButton.SetActive (true);
	}

	public void hideQuitButton()
	{
		quitButton.SetActive (false);
	}

	public void showHintButton()
	{
		// Both branches do the same work: the button appears when hints are enabled or on the
		// first-hint condition, and the frame and point follow the stored flag, where 1 means on.
		if(GameController.getInstance().isHint()) {
			hintButton.SetActive (true);
			hintButton.GetComponent<HintButton>().SetHintsActive(GameController.getInstance().getHintOn() == 1);
		} else if(GameController.getInstance().isFirstHint()) {
            hintButton.SetActive (true);
            hintButton.GetComponent<HintButton>().SetHintsActive(GameController.getInstance().getHintOn() == 1);
		} else 
			hintButton.SetActive (false);
		
	}
	
	public void hideHintButton()
	{
        // Updates the first-hint state on the controller every time the button is hidden through
        // this method.
        GameController.getInstance().setFirstHint();
        hintButton.SetActive (false);
	}


}
