/*
 * Grants the daily coin reward for installed games listed in the store, at most once per server
 * day.
 */
using UnityEngine;

public class RewardButton : MonoBehaviour {
	public GameObject detailsInfo;
	public UILabel label;
	public int today = -1;

	public void OnClick() {
		detailsInfo.SetActive(false);
		// today is the server day that OtakuStoreUI.parseInfo sets; a match with the stored day
		// means this day's reward was already claimed.
		if (GameController.getInstance().getToday() == today) {
			label.text = TextMgr.getInstance().getText("REWARD_ALREADY_GOT");
			return;
		}
		// Example: one installed app with downloadAward 5 and dailyAward 2 gives 50 + 6 = 56 on
		// the first claim and 6 on later days; int.Parse throws on non-numeric award strings.
		int badmintonCount = 0;
		GameObject[] appButtons = GameObject.FindGameObjectsWithTag("App");
		for (int i = 0; i < appButtons.Length; i++) {
			if (appButtons[i].GetComponent<AppButton>().isExist 
			    && !GameController.getInstance().isAppDownloadRewardGot("" + appButtons[i].GetComponent<AppButton>().gameID)) {
				badmintonCount += int.Parse(appButtons[i].GetComponent<AppButton>().downloadAward) * 10;
				GameController.getInstance().setDownloadApp("" + appButtons[i].GetComponent<AppButton>().gameID);
			}
			if (appButtons[i].GetComponent<AppButton>().isExist) {
				badmintonCount += int.Parse(appButtons[i].GetComponent<AppButton>().dailyAward) * 3;
			}
		}
		GameController.getInstance().addBadminton(badmintonCount);
		GameController.getInstance().setToday(today);
		label.text = TextMgr.getInstance().getText("STR_GET") + badmintonCount + TextMgr.getInstance().getText("STR_GE") + TextMgr.getInstance().getText("STR_GOLD") + TextMgr.getInstance().getText("GET_REWARD");
	}
}
