/*
 * Steps through guide text: each click advances index and shows STR_GUIDE_n. When the localized
 * text is "START", it starts the game and hides the guide. Clicks are ignored for two seconds
 * after each accepted one.
 */
using UnityEngine;

public class DialogButton : MonoBehaviour {
	public UILabel label;
	public TrackMgr mgr;
	public UISprite girl;
	int index;
	bool clickable = true;
	// Use this for initialization
	void Start () {
		clickable = true;
		index = 0;
	}
	
	void OnClick()
	{
		if(clickable) {
			clickable = false;
			// Incremented before the lookup, so the first click shows STR_GUIDE_1.
			index++;
			string text = TextMgr.getInstance().getText("STR_GUIDE_" + index);

			
			
			if(text != "START") {
				// The [000000]…[-] markup colours the text black in an NGUI label.
				label.text = "[000000]" + text + "[-]";
			} else {
                mgr.StartGameImmediately();
                girl.gameObject.SetActive(false);
                this.gameObject.SetActive(false);
			}
			// Invoke calls the method by its name as a string, so renaming setEnable would stop
			// clicks from being re-enabled.
			Invoke("setEnable", 2);
		}
	}
	
	public void setEnable()
	{
		clickable = true;
	}
}
