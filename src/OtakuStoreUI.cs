/*
 * Shows a full-screen panel listing other games fetched from a server, hiding four sibling UI
 * objects while it is open and restoring them afterwards. Show records which of uiMgr, storeUI,
 * badmintonUI and scoreUI were active and deactivates them. Until a reply has been parsed, Show
 * also starts GetAppList, which posts to AppListURL, hands the reply to parseInfo and then marks
 * the list loaded. parseInfo fills the event labels, passes the server's day number to the
 * RewardBtn object, and creates one AppButton per gameList entry under appGridTransform. Each
 * AppButton gets a reference back to this panel and reports selection through
 * setSelectedAppButton.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using SimpleJSON;

public class OtakuStoreUI : MonoBehaviour {
	public UIMgr uiMgr;
	public StoreUI storeUI;
	public BadmintonCountUI badmintonUI;
	public ScoreUI scoreUI;
	public UILabel eventTitle;
	public UILabel eventContent;
	public UILabel dialog;

	
	public Transform appGridTransform;							
	public UnityEngine.Object app;
	public GameObject detailsInfo;

	public GameObject newMsgIcon;

	string returnInfo = string.Empty;
	private AppButton selectedButton;

	static string AppListURL = "http://203.0.113.10:8080/GalvevikShop/request/game/getGameListIOS?gameId=868665199";

	/// <summary>
	/// Active states captured by Show and restored by Hide; Hide restores whatever the most recent
	/// Show recorded.
	/// </summary>
	private bool uiMgrEnabled;
	private bool storeUIEnabled;
	private bool badmintonUIEnabled;
	private bool scoreUIEnabled;
	/// <summary>
	/// Set only after a reply has been parsed, so a failed request is tried again on the next Show,
	/// while a successful one is never repeated.
	/// </summary>
	private bool loaded = false;

	// Use this for initialization
	void Start () {
		appGridTransform.gameObject.GetComponent<UISprite>().enabled = true;
	}
	
	public void Show() {
		// Unity's overloaded bool test is false once the icon is destroyed, so later calls skip
		// it.
		if (newMsgIcon) {
			Destroy(newMsgIcon);
		}
		uiMgrEnabled = uiMgr.gameObject.activeInHierarchy;
		storeUIEnabled = storeUI.gameObject.activeInHierarchy;
		badmintonUIEnabled = badmintonUI.gameObject.activeInHierarchy;
		scoreUIEnabled = scoreUI.gameObject.activeInHierarchy;
		uiMgr.gameObject.SetActive(false);
		storeUI.gameObject.SetActive(false);
		badmintonUI.gameObject.SetActive(false);
		scoreUI.gameObject.SetActive(false);
		gameObject.SetActive(true);
		if (!loaded) {
			StartCoroutine(GetAppList());
		}
	}

	public void Hide() {
		detailsInfo.SetActive(false);
		gameObject.SetActive(false);
		uiMgr.gameObject.SetActive(uiMgrEnabled);
		storeUI.gameObject.SetActive(storeUIEnabled);
		badmintonUI.gameObject.SetActive(badmintonUIEnabled);
		scoreUI.gameObject.SetActive(scoreUIEnabled);
	}

	public void HideDetails() {
		detailsInfo.SetActive(false);
	}


	IEnumerator GetAppList() {
		WWWForm form = new WWWForm();
		// Passing a form makes WWW send a POST request rather than a GET.
		form.AddField("","");
		WWW www = new WWW(AppListURL, form);
		
		Debug.Log("Fetching app list");
		
		yield return www; // Wait until the server returned data
		
		Debug.Log("Return Info:" + www.text);
		// On a network error the coroutine ends here and loaded stays false.
		if (!String.IsNullOrEmpty(www.error)) {
			yield break;
		}
		
		returnInfo = www.text;
		
		parseInfo(returnInfo);
		loaded = true;
		
		appGridTransform.gameObject.GetComponent<UIGrid>().Reposition();
	}
	

	/**
	 * 读取服务器返回的JSON
	 */
	private void parseInfo(string returnInfo) {
		JSONNode root = JSON.Parse(returnInfo);
		if (root["title"] != null) {
			eventTitle.text = (string)root["title"];
		}
		if (root["content"] != null) {
			eventContent.text = (string)root["content"];
		}
		if (root["dayOfYear"] != null) {
			GameObject.Find("RewardBtn").GetComponent<RewardButton>().today = root["dayOfYear"].AsInt;
		}

		int i = 0;
		// Entries are read from index 0 until a lookup compares equal to null, so only a
		// contiguous run of gameList elements is shown; the grid is repositioned after each new
		// button.
		while (root["gameList"][i] != null) {
			GameObject go = (GameObject)Instantiate(app);
			go.transform.parent = appGridTransform;			
			go.transform.localScale = Vector3.one;
			AppButton btn = go.GetComponent<AppButton>();
			btn.gameID = root["gameList"][i]["gameId"].AsInt;
			// int.Parse throws if displayIndex is not an integer string, which stops the coroutine
			// before loaded is set.
			btn.displayIndex = int.Parse((string)root["gameList"][i]["displayIndex"]);
			btn.gameName = (string)root["gameList"][i]["gameName"];
			btn.gameDescription = (string)root["gameList"][i]["gameDescription"];
			btn.downloadAward = (string)root["gameList"][i]["downloadAward"];
			btn.dailyAward = (string)root["gameList"][i]["dailyAward"];
			btn.downloadURL = (string)root["gameList"][i]["downloadUrl"];
			btn.gameIconURL = (string)root["gameList"][i]["gameIconUrl"];
			btn.gameImageURL = (string)root["gameList"][i]["gameImageUrl"];
			btn.tuCao = (string)root["gameList"][i]["tuCao"];
			btn.ps = (string)root["gameList"][i]["ps"];
			btn.detailsInfo = detailsInfo;
			btn.otakuStoreUI = this;
			btn.dialog = dialog;
			if (root["dayOfYear"] != null) {
				btn.dayOfYear = root["dayOfYear"].AsInt;
			}
			btn.refresh();
			go.name = "" + btn.displayIndex;
			appGridTransform.gameObject.GetComponent<UIGrid>().Reposition();
			i ++;
		}
	}

	public void setSelectedAppButton(AppButton btn) {
		// The first selection is only stored; choosing a different button unselects the previous
		// one, and clicking the current button again changes nothing.
		if (selectedButton == null) {
			selectedButton = btn;
		} else if (selectedButton != btn) {
			selectedButton.setUnselected();
			selectedButton = btn;
		}
	}


}
