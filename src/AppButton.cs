/*
 * One store entry. refresh downloads the icon into the UITexture on this object and records
 * whether the app named by ps is installed. A click fills the shared details panel with this
 * entry's text, image and reward labels. Those panel labels are found by object name in the scene,
 * so they must exist when OnClick runs. The installed flag set by refresh decides which reward
 * lines are shown, so refresh has to run before the entry is clicked.
 */
using UnityEngine;
using System.Collections;

public class AppButton : MonoBehaviour {
	
	public int gameID;
	public int dayOfYear;
	public int displayIndex;
	public string gameName;
	public string gameDescription;
	public string downloadAward;
	public string dailyAward;
	public string downloadURL;
	public string gameIconURL;
	public string gameImageURL;
	public string tuCao;
	public string ps;
	public GameObject arrow;
	public GameObject existIcon;
	public UILabel dialog;
	public GameObject detailsInfo;
	
	public OtakuStoreUI otakuStoreUI;
	
	public bool isExist;
	
	void Start () {
		
	}
	
	/// <summary>
	/// Both steps start at once, but the icon only appears later, when its request finishes.
	/// </summary>
	public void refresh()
	{
		StartCoroutine(GetAppIcon());
		checkExist();
	}
	
	IEnumerator GetAppIcon() 
	{
		WWWForm form = new WWWForm();
		// Passing a form makes WWW send a POST rather than a GET.
		form.AddField(string.Empty, string.Empty);
		WWW www = new WWW(gameIconURL, form);
		Debug.Log("Fetching app icon");
		yield return www;
		gameObject.GetComponent<UITexture>().mainTexture = www.texture;
	}
	
	void checkExist()
	{
		// isExist is read later by OnClick to choose between the download view and the
		// already-installed reward view.
		if(PlatformMgr.getInstance().IsAppExist(ps))
		{
			existIcon.SetActive(true);
			isExist = true;
		}
		else
		{
			existIcon.SetActive(false);
			isExist = false;
			
		}
		
	}
	
	public void OnClick() 
	{
		otakuStoreUI.detailsInfo.SetActive(true);
		otakuStoreUI.setSelectedAppButton(this);
		// The arrow marks this entry as selected, and setUnselected is the only member here that
		// hides it again.
		arrow.SetActive(true);
		
		
		
		GameObject.Find("Game-Description").GetComponent<UILabel>().text = gameDescription;
		GameObject.Find("Game-Title").GetComponent<UILabel>().text = gameName;
		GameObject.Find("Game-Image").GetComponent<AppImage>().refresh(gameImageURL);
		dialog.text = tuCao;
		if(!isExist)
		{
			
			GameObject.Find("Game-Download-Button").GetComponent<AppDownloadBtn>().refresh(downloadURL);
			GameObject.Find("Game-Download-Reward").GetComponent<UILabel>().text = TextMgr.getInstance().getText("DOWNLOAD_REWARD") + TextMgr.getInstance().getText("BADMINTON_GIFT");
			// dailyAward is parsed as an integer and tripled for display. For example, "10" is
			// shown as 30 gold. A non-numeric value throws here.
			GameObject.Find("Game-Daily-Reward").GetComponent<UILabel>().text = TextMgr.getInstance().getText("DAILY_REWARD") + (int.Parse(dailyAward)*3) + TextMgr.getInstance().getText("STR_GOLD");
		}
		else
		{
			
			GameObject.Find("Game-Download-Button").GetComponent<AppDownloadBtn>().hide();
			// gameID is turned into a string to serve as the reward lookup key.
			if(GameController.getInstance().isAppDownloadRewardGot(""+gameID))
			{
				GameObject.Find("Game-Download-Reward").GetComponent<UILabel>().text = TextMgr.getInstance().getText("DOWNLOAD_REWARD") + TextMgr.getInstance().getText("BADMINTON_GIFT") + TextMgr.getInstance().getText("ALREADY_GOT");
			}
			else
			{
				GameObject.Find("Game-Download-Reward").GetComponent<UILabel>().text = TextMgr.getInstance().getText("DOWNLOAD_REWARD") + TextMgr.getInstance().getText("BADMINTON_GIFT")+ TextMgr.getInstance().getText("NOT_GET");
			}
			
			// dayOfYear is compared with the current day. A match shows the daily reward as
			// collected today, and any other value shows it as not yet collected.
			if(GameController.getInstance().getToday() != dayOfYear)
			{
				GameObject.Find("Game-Daily-Reward").GetComponent<UILabel>().text = TextMgr.getInstance().getText("DAILY_REWARD") + int.Parse(dailyAward)*3 + TextMgr.getInstance().getText("STR_GOLD") + TextMgr.getInstance().getText("NOT_GET");
			}
			else
			{
				GameObject.Find("Game-Daily-Reward").GetComponent<UILabel>().text = TextMgr.getInstance().getText("DAILY_REWARD") + int.Parse(dailyAward)*3 + TextMgr.getInstance().getText("STR_GOLD")  + TextMgr.getInstance().getText("TODAY_GOT");
			}
		}
		
		
		
		
	}
	
	public void setUnselected()
	{
		arrow.SetActive(false);
	}
	
}
