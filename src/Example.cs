using UnityEngine;

public class Example : MonoBehaviour
{
	/// <summary>
	/// Analytics is started with the key and channel before logging is enabled or any level event
	/// is sent.
	/// </summary>
	void Start(){
		//setup appKey and channelId
		Umeng.Analytics.StartWithAppKeyAndChannelId ("app key","App Store");
		//enable app log
		Umeng.Analytics.SetLogEnabled (true);
		
		// stat Level
		Umeng.GA.StartLevel  ("your level name");
	}
}
