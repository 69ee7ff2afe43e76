using UnityEngine;
using System.Collections;

public class AppImage : MonoBehaviour {
	
	public UITexture tex;
	
	string imgURL = string.Empty;
	
	/// <summary>
	/// Each call stops a download still running and starts a new one, so an earlier image can't
	/// overwrite the texture.
	/// </summary>
	public void refresh(string imageURL)
	{
		StopAllCoroutines();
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
