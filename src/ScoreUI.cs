/*
 * Plays the end-of-round result sequence on a timed coroutine, revealing each widget in turn with
 * its tween and sound, then offers share, exit, restart and rank buttons. Every step branches on
 * trackMgr.mode to choose single-mode or crazy-mode values from GameController. hide deactivates
 * all the revealed widgets and the leaderboard so the next showScore starts from a blank panel.
 * Start registers this instance with GameController.
 */
using System.Collections;

using UnityEngine;

public class ScoreUI : MonoBehaviour {

	public RankMgr rankMgr;
	public TweenScale scoreUITweenScale;
	public UIMgr mgr;
	public BadmintonCountUI badmintonUI;
	public GameObject commentTitle;
	public GameObject comment;
	public GameObject commentBg;
	public GameObject score;
	public GameObject historyScore;
	public GameObject historyScoreBg;
	public GameObject historyScoreTitle;
	public GameObject but;
	public GameObject perfect;
	public GameObject great;
	public GameObject passed;
	public GameObject notpassed;
	public GameObject perfectIcon;
	public GameObject perfectCountLabel;
	public GameObject exitButton;
	public GameObject rankButton;
	public GameObject restartButton;
	public GameObject shareButton;
	public GameObject otakuButton;
	public TrackMgr trackMgr;
	
	public GameObject singleIcon;
	public GameObject crazyIcon;

	// Use this for initialization
	void Start () {
		GameController.getInstance().scoreUI = this;
	}

	public void show() {
		// Rewinding first lets the scale tween replay each time the panel is shown.
		scoreUITweenScale.ResetToBeginning();
		scoreUITweenScale.PlayForward();
	}

	public void hide() {
		rankMgr.Hide();
		commentTitle.SetActive(false);
		commentBg.SetActive(false);
		comment.SetActive(false);
		score.SetActive(false);
		historyScoreBg.SetActive(false);
		historyScore.SetActive(false);
		historyScoreTitle.SetActive(false);
		but.SetActive(false);
		perfect.SetActive(false);
		great.SetActive(false);
		passed.SetActive(false);
		notpassed.SetActive(false);
		perfectIcon.SetActive(false);
		perfectCountLabel.SetActive(false);
		shareButton.SetActive(false);
		exitButton.SetActive(false);
		restartButton.SetActive(false);
		rankButton.SetActive(false);
		singleIcon.SetActive(false);
		crazyIcon.SetActive(false);
		gameObject.SetActive(false);
	}
	
	public void showResult() {
		StartCoroutine("showScore");
	}

	/// <summary>
	/// Timeline without a perfect round: title at 0 s, background at 1 s, comment at 1.5 s, grade
	/// at 3.5 s, verdict at 4.5 s, history at 5.5 s, score count at 5.6 s, buttons at 7.4 s; a
	/// perfect round adds 2 s, putting the buttons at 9.4 s.
	/// </summary>
	IEnumerator showScore() {
		commentTitle.SetActive(true);
		commentTitle.GetComponent<TweenAlpha>().PlayForward();
		commentTitle.GetComponent<TweenScale>().PlayForward();
		commentTitle.GetComponent<AudioSource>().Play();

		if (trackMgr.mode == EGameMode.GAME_MODE_SINGLE) {
			singleIcon.SetActive(true);
		} else {
			crazyIcon.SetActive(true);
		}

		yield return new WaitForSeconds(1);
		commentBg.SetActive(true);
		commentBg.GetComponent<TweenAlpha>().PlayForward();
		commentBg.GetComponent<TweenScale>().PlayForward();

		yield return new WaitForSeconds(0.5f);
		comment.SetActive(true);
		string commentText = string.Empty;
		if (trackMgr.mode == EGameMode.GAME_MODE_SINGLE) {
			commentText = GameController.getInstance().getCommentString();
		} else {
			commentText = GameController.getInstance().getCrazyModeCommentString();
		}

		// A note is appended when the player has no badminton left.
		if (GameController.getInstance().getBadmintonCount() <= 0) {
			commentText += TextMgr.getInstance().getText("NOT_ENOUGH_BADMINTON");
		}
		
		comment.GetComponent<UILabel>().text = commentText;
		comment.GetComponent<TweenAlpha>().PlayForward();
		comment.GetComponent<TweenScale>().PlayForward();
		comment.GetComponent<AudioSource>().Play();
		
		yield return new WaitForSeconds(2);
		but.SetActive(true);
		but.GetComponent<AudioSource>().Play();
		EResultLevel resultLevel = GameController.getInstance().getResultLevel();		
		// Each of the four result levels maps to a grade sprite here, and the same level later
		// picks the verdict object and the analytics event name.
		switch (resultLevel) {
			case EResultLevel.E_LEVEL_PERFECT:
				but.GetComponent<UISprite>().spriteName = "Score15";
				break;
			case EResultLevel.E_LEVEL_GREAT:
				but.GetComponent<UISprite>().spriteName = "Score12";
				break;
			case EResultLevel.E_LEVEL_PASSED:
				but.GetComponent<UISprite>().spriteName = "Score09";
				break;
			case EResultLevel.E_LEVEL_NOT_PASSED:
				but.GetComponent<UISprite>().spriteName = "Score08";
				break;
		}
		but.GetComponent<TweenAlpha>().PlayForward();
		// The one-second wait lets the grade sprite fade in before the verdict appears.
		yield return new WaitForSeconds(1);
		
		switch(resultLevel) {
		case EResultLevel.E_LEVEL_PERFECT:
			perfect.SetActive(true);
			perfect.GetComponent<AudioSource>().Play();
			UmengMgr.getInstance().Event("perfect");
			break;
		case EResultLevel.E_LEVEL_GREAT:
			great.SetActive(true);
			great.GetComponent<AudioSource>().Play();
			UmengMgr.getInstance().Event("great");
			break;
		case EResultLevel.E_LEVEL_PASSED:
			passed.SetActive(true);
			passed.GetComponent<AudioSource>().Play();
			UmengMgr.getInstance().Event("pingfan");
			break;
		case EResultLevel.E_LEVEL_NOT_PASSED:
			notpassed.SetActive(true);
			notpassed.GetComponent<AudioSource>().Play();
			UmengMgr.getInstance().Event("failed");
			break;
		}
		
		yield return new WaitForSeconds(1);
		historyScoreBg.SetActive(true);
		historyScoreTitle.SetActive(true);
		yield return new WaitForSeconds(0.1f);
		historyScore.SetActive(true);
		if (trackMgr.mode == EGameMode.GAME_MODE_SINGLE) {
			// The best score is read before updateHighScore runs below, so it shows the value held
			// before this round; {0:0000} pads to four digits, so 37 becomes 0037.
			historyScore.GetComponent<UILabel>().text = string.Format("{0:0000}",GameController.getInstance().getHighScore());
		} else {
			historyScore.GetComponent<UILabel>().text = string.Format("{0:0000}",GameController.getInstance().getCrazyHighScore());
		}

		score.SetActive(true);
		if (trackMgr.mode == EGameMode.GAME_MODE_SINGLE) {
			// The score counts up from 0 over one second through UpdateScore.
			score.GetComponent<UpdateScore>().updateScore(0, GameController.getInstance().getCurrentScore(), 1);
		} else {
			score.GetComponent<UpdateScore>().updateScore(0, GameController.getInstance().getCurrentCrazyScore(), 1);
		}

		// A perfect round adds one to the perfect count, shows the icon and its label, then counts
		// on from the plain score to the score with the perfect bonus in 0.1 s.
		if (GameController.getInstance().isPerfect()) {
			GameController.getInstance().addPerfectCount();
			yield return new WaitForSeconds(1);
			perfectIcon.SetActive(true);
			perfectIcon.GetComponent<TweenScale>().enabled = true;
			perfectIcon.GetComponent<TweenScale>().PlayForward();
			yield return new WaitForSeconds(0.2f);
			perfectCountLabel.SetActive(true);
			perfectCountLabel.GetComponent<TweenScale>().enabled = true;
			perfectCountLabel.GetComponent<TweenScale>().PlayForward();
			yield return new WaitForSeconds(0.8f);
			if (trackMgr.mode == EGameMode.GAME_MODE_SINGLE) {
				score.GetComponent<UpdateScore>().updateScore(GameController.getInstance().getCurrentScore(), GameController.getInstance().getCurrentScoreWithPerfect(), 0.1f);
			} else {
				score.GetComponent<UpdateScore>().updateScore(GameController.getInstance().getCurrentCrazyScore(), GameController.getInstance().getCurrentCrazyScoreWithPerfect(), 0.1f);
			}
		}
		// The high score is updated only after both count-ups have started.
		if (trackMgr.mode == EGameMode.GAME_MODE_SINGLE) {
			GameController.getInstance().updateHighScore();
		} else {
			GameController.getInstance().updateCrazyHighScore();
		}
		yield return new WaitForSeconds(1.8f);

		// The logged path joins persistentDataPath with the same file name passed to
		// CaptureScreenshot.
		string file = Application.persistentDataPath + "/screenshot.png";
		Debug.Log(file);
		Application.CaptureScreenshot("screenshot.png");
		
		shareButton.SetActive(true);
		shareButton.GetComponent<TweenAlpha>().PlayForward();
		shareButton.GetComponent<TweenScale>().PlayForward();
		exitButton.SetActive(true);
		exitButton.GetComponent<TweenAlpha>().PlayForward();
		exitButton.GetComponent<TweenScale>().PlayForward();
		restartButton.SetActive(true);
		restartButton.GetComponent<TweenAlpha>().PlayForward();
		restartButton.GetComponent<TweenScale>().PlayForward();
		rankButton.SetActive(true);
		rankButton.GetComponent<TweenAlpha>().PlayForward();
		rankButton.GetComponent<TweenScale>().PlayForward();
		// otakuButton is optional and is not deactivated again by hide.
		if (otakuButton) {
			otakuButton.SetActive(true);
		}

		//show ads
		if (GameController.getInstance().shouldRate() 
		    && !GameController.getInstance().getRated()
		   	&& !GameController.getInstance().getTodayRated()) {
			// The rate prompt appears only when GameController says it is time to rate and the
			// player has neither rated nor rated today; otherwise a large ad is shown.
			badmintonUI.showConfirmRate();
		} else {
			PlatformMgr.getInstance().ShowBigADWithRate();
		}
	}
}
