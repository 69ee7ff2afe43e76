using UnityEngine;
using System.Collections;

public class AppImage : MonoBehaviour {
	
	public UITexture tex;
	
	string imgURL = string.Empty;
	
	/// <summary>
	/// Each call starts a new download; an earlier one still running may finish later and overwrite
	/// the texture.
	/// </summary>
	public void refresh(string imageURL)
	{
		imgURL = imageURL;
		StartCoroutine(GetAppImage());
	}
	
	IEnumerator GetAppImage() 
	{
		WWWForm form = new WWWForm();
		// A dummy field so the request goes out as a POST, as in AppButton.
		form.AddField(string.Empty, string.Empty);
		WWW www = new WWW(imgURL, form);
		Debug.Log("Fetching app image");
		yield return www;
		tex.mainTexture = www.texture;
	}
}
