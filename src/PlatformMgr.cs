/*
 * Lazy singleton bridging game code to native platform features. Calls go through static methods
 * on an Android Java class: sharing, ranking, rating links, device id, purchases and several init
 * or exit calls. Results come back as string messages to GameMgr handlers. Scores are posted as
 * form fields to a highscore web service. The extern declarations bind to functions linked into
 * the app binary.
 */
using UnityEngine; 
using System.Runtime.InteropServices;






public class PlatformMgr{
	
	#region external

	/// <summary>
	/// "__Internal" binds to functions compiled into the app itself rather than to a separate
	/// library.
	/// </summary>
	[DllImport("__Internal")]
	private static extern void initGameCenter();
	[DllImport("__Internal")] private static extern void initShare();
	[DllImport("__Internal")] private static extern void initIAP();
	[DllImport("__Internal")] private static extern void initAD();
	[DllImport("__Internal")] private static extern void showDomobAD();
	[DllImport("__Internal")] private static extern void showMixAD();

	[DllImport("__Internal")] private static extern void shareImg();
	[DllImport("__Internal")] private static extern void shareApp();
	[DllImport("__Internal")] private static extern void showRank();
	[DllImport("__Internal")] private static extern void showRate();
	[DllImport("__Internal")] private static extern void getMacAddress();
	[DllImport("__Internal")] private static extern void sendScore(int score);
	[DllImport("__Internal")] private static extern void sendCrazyScore(int score);	
	[DllImport("__Internal")] private static extern void buyProduct(int index);
	[DllImport("__Internal")] private static extern void restoreIAP();

	[DllImport("__Internal")] private static extern bool isAppExist(string urlScheme);
	[DllImport("__Internal")] private static extern bool switchToDownload (string downloadURL);
	[DllImport("__Internal")] private static extern void localPush (int count);

	
	#endregion
	
	#region methods
	
	/// <summary>
	/// The first getInstance, made from GameMgr.Awake, starts the analytics singleton and
	/// initializes native sharing exactly once.
	/// </summary>
	private PlatformMgr(){
		UmengMgr.getInstance();
		AndroidJavaClass jc = new AndroidJavaClass("com.galvevik.BadmintonEveryday.AndroidMgr");
		jc.CallStatic("initShare");
	}
	
	
	/// <summary>
	/// Created on first access and kept for the rest of the session.
	/// </summary>
	private static PlatformMgr instance = null;
	
	public static PlatformMgr getInstance(){
		if(instance == null){
			instance = new PlatformMgr();

		}
		return instance;
	}
	
	
	public void ShowRank(){
        AndroidJavaClass jc = new AndroidJavaClass("com.galvevik.BadmintonEveryday.AndroidMgr");
        jc.CallStatic("getFriendsRank");
	}
	
	public void ShowInviteFriend(){
        AndroidJavaClass jc = new AndroidJavaClass("com.galvevik.BadmintonEveryday.AndroidMgr");
        jc.CallStatic("inviteFriends");
	}
	
	public void ShareApp(){
		AndroidJavaClass jc = new AndroidJavaClass("com.galvevik.BadmintonEveryday.AndroidMgr");
		// The string array is passed as the argument array itself, so each element becomes a
		// separate Java argument: the streaming assets path, then the URL.
		jc.CallStatic("shareApp",new string[]{Application.streamingAssetsPath, GameController.getInstance().get360Url()});
	}
	
	public void ShareImg(){
		AndroidJavaClass jc = new AndroidJavaClass("com.galvevik.BadmintonEveryday.AndroidMgr");
		// The image path points at screenshot.png in persistent data, which must already be
		// written before sharing.
		jc.CallStatic("shareImg",new string[]{Application.persistentDataPath + "/screenshot.png"});
	}
	
	public void ShowRate(){
		AndroidJavaClass jc = new AndroidJavaClass("com.galvevik.BadmintonEveryday.AndroidMgr");
		jc.CallStatic("openUrl",new string[]{GameController.getInstance().get360Url()});
	}
	
	public void GetMacAddress(){
		AndroidJavaClass jc = new AndroidJavaClass("com.galvevik.BadmintonEveryday.AndroidMgr");
		jc.CallStatic("getMacAddress");
	}
	
	public void SendScore(int score){
		// An empty string is sent when no player name has been stored.
		string playerName = PlayerPrefs.GetString("playerName");
		WWWForm form = new WWWForm();
		form.AddField("username", playerName);
		form.AddField( "highscore", "" + score);
		// Creating the WWW object starts the request; nothing here waits for it or reads the
		// response.
		WWW download = new WWW(
				               "http://203.0.113.10:8080/SimpleHighscore/request/user/badmintonhighscore", form);
	}

	public void SendCrazyScore(int score){
		string playerName = PlayerPrefs.GetString("playerName");
		WWWForm form = new WWWForm();
		form.AddField("username", playerName);
		form.AddField( "highscore", "" + score);
		WWW download = new WWW(
			"http://203.0.113.10:8080/SimpleHighscore/request/user/badmintonyiquhighscore", form);
	}

	
	public void BuyIAP(int index){
		AndroidJavaClass jc = new AndroidJavaClass("com.galvevik.BadmintonEveryday.AndroidMgr");
		// The int is boxed into an object array, so the Java method receives one argument.
		jc.CallStatic("buyProduct",new object[]{index});
	}
	
	public void RestoreIAP(){
	}
	
	/// <summary>
	/// Counts calls since the last time the rate threshold was reached.
	/// </summary>
	private int adRate;
	public void ShowBigAD(){
	}
	
	/// <summary>
	/// With a rate of 3, the first two calls return early and the third resets the counter to 0. A
	/// rate of 0 returns before counting.
	/// </summary>
	public void ShowBigADWithRate(){
		int rate = GameController.getInstance().getADRate();
		if(rate == 0){
			return;
		}
		adRate ++;
		if(adRate < rate){
			return;
		}
		else{
			adRate = 0;
		}
	}

	public bool IsAppExist(string urlScheme){
		return false;
	}

	public void SwitchToDownload(string downloadURL){
	}

	public void LocalPush(int count){
	}
	
	public void init360(){
		  AndroidJavaClass jc = new AndroidJavaClass("com.galvevik.BadmintonEveryday.AndroidMgr");
		  jc.CallStatic("init360");
	}
	
	public void exitHeGame(){
		  AndroidJavaClass jc = new AndroidJavaClass("com.galvevik.BadmintonEveryday.AndroidMgr");
		  jc.CallStatic("exitGame");
	}

	public void Show360Download(){
		AndroidJavaClass jc = new AndroidJavaClass("com.galvevik.BadmintonEveryday.AndroidMgr");
		jc.CallStatic("openUrl",new string[]{"http://zhushou.360.cn/detail/index/soft_id/100084"});
	}
	#endregion
	
}
