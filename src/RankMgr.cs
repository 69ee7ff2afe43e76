/*
 * Fetches and lists an online leaderboard for one of two game modes, and shows the local player's
 * own rank and score in a bottom row. ShowHighScore and ShowYiQuHighScore clear old rows, set the
 * mode icon and start a request coroutine. The two coroutines differ only in endpoint and in which
 * local high score they fall back on. isShow is shared with RankButton, which reads it to toggle
 * the panel, and Hide clears it while deactivating the parent object.
 */
using System;
using System.Collections;

using UnityEngine;
using SimpleJSON;

public class RankMgr : MonoBehaviour {
	
	/// <summary>
	/// Prefab instantiated once per leaderboard row; it must carry a PlayerScore and a UISprite.
	/// </summary>
	public UnityEngine.Object playerScore;
	public UIGrid grid;
	public GameObject loading;
	public UILabel errorLabel;
	public UISprite modeIcon;
	public UILabel myName;
	public UILabel myRank;
	public UILabel myScore;
	public bool isShow = false;
	private string playerName;

	// Use this for initialization
	void Start () {
		
	}

	public void Hide() {
		isShow = false;
		transform.parent.gameObject.SetActive(false);
	}
	
	public void ShowHighScore() {
		isShow = true;
		
		deletePreScores();
		errorLabel.text = string.Empty;
		modeIcon.spriteName = "game-single";
		
		StartCoroutine(RequestHighScore());
	}

	public void ShowYiQuHighScore() {
		isShow = true;
		
		deletePreScores();
		errorLabel.text = string.Empty;
		modeIcon.spriteName = "game-crazy";
		
		StartCoroutine(RequestYiQuHighScore());
	}

	IEnumerator RequestHighScore() {
		loading.SetActive(true);

		// The stored player name both fills the bottom row and is matched against each row's
		// username.
		playerName = PlayerPrefs.GetString("playerName");
		myName.text = playerName;
		
		WWWForm form = new WWWForm();
		form.AddField("username", playerName);
		form.AddField("highscore", "0");
		WWW www = new WWW("http://203.0.113.10:8080/SimpleHighscore/request/user/badmintonhighscore", form);

		yield return www;
		
		if (String.IsNullOrEmpty (www.error)) {
			loading.SetActive(false);
			Debug.Log("server returned: " + www.text);
			JSONNode node = JSON.Parse(www.text);
			string status = (string)node["status"];
			
			// Status -1 shows the error text, 1 and 0 build the list, and any other status only
			// hides the loading indicator and leaves the bottom row as it was.
			if (status == "-1") {
				errorLabel.text = TextMgr.getInstance().getText("STR_RANK_ERROR");
			} else if (status == "1" || status == "0") {
				errorLabel.text = string.Empty;
				bool top100 = false;
				//获取显示大厅
				JSONArray scores = node["HighscoreList"].AsArray;
				for(int i = 0; i < scores.Count; i ++) {
					//instance
					GameObject score = (GameObject)Instantiate(playerScore);
					PlayerScore ps = score.GetComponent<PlayerScore>();
					ps.playerRank.text = "No." + (i+1);
					ps.playerName.text = (string)scores[i]["username"];
					ps.playerScore.text = (string)scores[i]["highscore"];
					// Rows alternate backgrounds: i = 0 gives rank-bg-2, i = 1 gives rank-bg-3, i
					// = 2 gives rank-bg-2 again.
					ps.GetComponent<UISprite>().spriteName = "rank-bg-" + (i%2+2);
					score.transform.parent = grid.gameObject.transform;
					score.transform.localScale = Vector3.one;
					score.name = "" + (i+1);
					// The first three rows replace the No. text with the rank1 to rank3 sprites.
					if (i == 0) {
						ps.playerRank.text = string.Empty;
						ps.rank1.enabled = true;
					} else if (i == 1) {
						ps.playerRank.text = string.Empty;
						ps.rank2.enabled = true;
					} else if (i == 2) {
						ps.playerRank.text = string.Empty;
						ps.rank3.enabled = true;
					}
					//判断是否为玩家本人信息，设置底部信息
					if (playerName.Equals((string)scores[i]["username"])) {
						top100 = true;
						myRank.text = "No." + (i+1);
						myScore.text = (string)scores[i]["highscore"];
					}
				}
				grid.Reposition();
				
				// When the player is not listed, including an empty list, the bottom row falls
				// back to the locally stored single-mode high score.
				if (!top100) {
					myRank.text = TextMgr.getInstance().getText("STR_NOT_ON_RANK");
					myScore.text = "" + GameController.getInstance().getHighScore();
				}
			}
		} else {
			// On a network error no rows are created and the bottom row uses the local high score.
			loading.SetActive(false);
			errorLabel.text = TextMgr.getInstance().getText("STR_RANK_ERROR");
			myRank.text = TextMgr.getInstance().getText("STR_NOT_ON_RANK");
			myScore.text = "" + GameController.getInstance().getHighScore();
		}
	}

	/// <summary>
	/// Same flow as RequestHighScore against the other endpoint, falling back on the crazy-mode
	/// high score.
	/// </summary>
	IEnumerator RequestYiQuHighScore() {
		loading.SetActive(true);
		
		playerName = PlayerPrefs.GetString("playerName");
		myName.text = playerName;
		
		WWWForm form = new WWWForm();
		form.AddField("username", playerName);
		form.AddField("highscore", "0");
		WWW www = new WWW("http://203.0.113.10:8080/SimpleHighscore/request/user/badmintonyiquhighscore", form);
		
		yield return www;
		
		if (String.IsNullOrEmpty (www.error)) {
			loading.SetActive(false);
			Debug.Log("server returned: " + www.text);
			JSONNode node = JSON.Parse(www.text);
			string status = (string)node["status"];
			
			if (status == "-1") {
				errorLabel.text = TextMgr.getInstance().getText("STR_RANK_ERROR");
			} else if (status == "1" || status == "0") {
				errorLabel.text = string.Empty;
				bool top100 = false;
				//获取显示大厅
				JSONArray scores = node["HighscoreList"].AsArray;
				for(int i = 0; i < scores.Count; i ++) {
					//instance
					GameObject score = (GameObject)Instantiate(playerScore);
					PlayerScore ps = score.GetComponent<PlayerScore>();
					ps.playerRank.text = "No." + (i+1);
					ps.playerName.text = (string)scores[i]["username"];
					ps.playerScore.text = (string)scores[i]["highscore"];
					ps.GetComponent<UISprite>().spriteName = "rank-bg-" + (i%2+2);
					score.transform.parent = grid.gameObject.transform;
					score.transform.localScale = Vector3.one;
					score.name = "" + (i+1);
					if (i == 0) {
						ps.playerRank.text = string.Empty;
						ps.rank1.enabled = true;
					} else if (i == 1) {
						ps.playerRank.text = string.Empty;
						ps.rank2.enabled = true;
					} else if (i == 2) {
						ps.playerRank.text = string.Empty;
						ps.rank3.enabled = true;
					}
					//判断是否为玩家本人信息，设置底部信息
					if (playerName.Equals((string)scores[i]["username"])) {
						top100 = true;
						myRank.text = "No." + (i+1);
						myScore.text = (string)scores[i]["highscore"];
					}
				}
				grid.Reposition();
				
				if (!top100) {
					myRank.text = TextMgr.getInstance().getText("STR_NOT_ON_RANK");
					myScore.text = "" + GameController.getInstance().getCrazyHighScore();
				}
			}
		} else {
			loading.SetActive(false);
			errorLabel.text = TextMgr.getInstance().getText("STR_RANK_ERROR");
			myRank.text = TextMgr.getInstance().getText("STR_NOT_ON_RANK");
			myScore.text = "" + GameController.getInstance().getCrazyHighScore();
		}
	}
	
	private void deletePreScores() {
		//destroy previous scores
		for (int i = 0; i < grid.transform.childCount; i ++) {
			Destroy (grid.transform.GetChild(i).gameObject);
		}
	}
}
