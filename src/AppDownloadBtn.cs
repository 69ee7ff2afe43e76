/*
 * Download button for the details panel. refresh stores the URL and enables the sprite, collider
 * and button, hide disables all three, and a click passes the stored URL on.
 */
using UnityEngine;

public class AppDownloadBtn : MonoBehaviour {

	public UISprite btnSp;
	public BoxCollider boxCollider;
	public UIButton btn;
	
	string downloadURL = string.Empty;
	
	public void refresh(string url)
	{
		downloadURL = url;
		btnSp.enabled = true;
		boxCollider.enabled = true;
		btn.enabled = true;
	}
	
	public void hide()
	{
		btnSp.enabled = false;
		boxCollider.enabled = false;
		btn.enabled = false;
	}
	
	public void OnClick()
	{
		PlatformMgr.getInstance().SwitchToDownload(downloadURL);
	}
}
