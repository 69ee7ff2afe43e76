/*
 * Sets up the game at launch and then listens for string callbacks from the native side. Awake
 * fixes the frame rate, loads the language, and builds the platform and resource singletons before
 * GameController.initData runs. Update counts frames to unload unused assets and force a garbage
 * collection from time to time, and keeps a rolling FPS figure that it passes to ResourceMgr. The
 * message handlers grant purchased items or counts, report payments to analytics, and show
 * confirmations through badmintonUI. recover adds badminton counts for each elapsed hour.
 */
using UnityEngine;
using System;

using System.Security.Cryptography;


public class GameMgr : MonoBehaviour {
	
	public BadmintonCountUI badmintonUI;

	int count;
	
	void Awake(){

		Debug.Log("Initialize game");

		Application.targetFrameRate = 60;
		Physics.gravity *= 1f;

		// The managers are touched here so that they are constructed before initData reads game
		// data.
		TextMgr.getInstance().loadLanguage("chinese");
		
		//load resource
		PlatformMgr.getInstance();
		ResourceMgr.getInstance();
		
		GameController.getInstance().initData();
	}
	
	private static int recoverRate = 3600;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		count++;
		// At the 60 fps target, 10000 frames is about 167 seconds between unloads.
		if(count >= 10000){
			Resources.UnloadUnusedAssets();
			System.GC.Collect();
			count = 0;
		}

		
		updateFps();
	}
	
	public float updateInterval = 0.5f;
	private int frames = 0;
	private float timeleft = 0;
	float accum = 0;
	public float fps = 60;
	
	/// <summary>
	/// Each frame adds timeScale/deltaTime, the frame's instantaneous rate. For example, at
	/// deltaTime 1/60 and timeScale 1, each frame adds 60; after 30 frames (0.5 s) accum is 1800
	/// and fps is 60. timeleft starts at 0, so the first report comes after a single frame.
	/// </summary>
	void updateFps() {
		timeleft -= Time.deltaTime;
		accum += Time.timeScale/Time.deltaTime;
		++frames;
		if( timeleft <= 0 )
		{
		    fps = accum/frames;
			
			ResourceMgr.getInstance().setFPS(fps);
			
		    timeleft = updateInterval;
		    accum = 0;
		    frames = 0;
		}
	}
	
	public void onReturnMacAddress(string info){
		Debug.Log("UDID: " + info);

		GameController.getInstance().setMacAddress(info);
	}

	/// <summary>
	/// info is the product id. Each matching branch grants the item, reports the payment to
	/// analytics and shows a confirmation. An unmatched id does nothing.
	/// </summary>
	public void onIapSucceed(string info){
		if(info == "com.galvevik.BadmintonEveryday.glow"){
			GameController.getInstance().setGlow();
			
			UmengMgr.getInstance().Pay(6, "GlowItem", 1, 6); 
			badmintonUI.showConfirmText(TextMgr.getInstance().getText("GET_GLOW_ITEM"));

		}
		else if(info == "com.galvevik.BadmintonEveryday.hint"){
			GameController.getInstance().setHint();

			UmengMgr.getInstance().Pay(6, "HintItem", 1, 6); 
			badmintonUI.showConfirmText(TextMgr.getInstance().getText("GET_HINT_ITEM"));
			
		}
		else if(info == "com.galvevik.BadmintonEveryday.unlimitedbadminton"){
			GameController.getInstance().setUnlimited();

			UmengMgr.getInstance().Pay(12, "UnlimitedBadminton", 1, 12); 
			badmintonUI.showConfirmUnlimitedBadminton();
		}
		else if(info == "com.galvevik.BadmintonEveryday.8rmb"){
			GameController.getInstance().addBadminton(1800);


			UmengMgr.getInstance().Pay(8, "amount:1800", 1, 8); 
			badmintonUI.showConfirmBadmintonCount(1800);
			
		}
		else if(info == "com.galvevik.BadmintonEveryday.6rmb"){
			GameController.getInstance().addBadminton(1200);


			UmengMgr.getInstance().Pay(6, "amount:1200", 1, 6); 
			badmintonUI.showConfirmBadmintonCount(1200);
			
		}
		else if(info == "com.galvevik.BadmintonEveryday.4rmb"){
			GameController.getInstance().addBadminton(800);

			UmengMgr.getInstance().Pay(4, "amount:800", 1, 4); 
			badmintonUI.showConfirmBadmintonCount(800);
			
		}
		else if(info == "com.galvevik.BadmintonEveryday.2rmb"){
			GameController.getInstance().addBadminton(300);

			UmengMgr.getInstance().Pay(2, "amount:300", 1, 2); 
			badmintonUI.showConfirmBadmintonCount(300);
			
		}
	}
	
	public void onIapFailed(string info) {
		badmintonUI.showConfirmIAPFailed();
	}
	
	public void onBackFromBackground(string info){
		// The reward is given only while a rating visit is pending and the game is not yet rated.
		// The pending flag is cleared first, so a later return does not pay out again.
		if(GameController.getInstance().getIsRating() && !GameController.getInstance().getRated()){
			GameController.getInstance().setIsRating(false);
			if(!GameController.getInstance().getRated()){
				GameController.getInstance().setRated();
				GameController.getInstance().addBadminton(500);
				
				badmintonUI.showConfirmRated();
				
			}
		}
	}
	
	public void onIAPFree(string info){
		if(info == "true"){
			// Only the exact string "true" sets the flag; any other value clears it.
			GameController.getInstance().cracked = true;
		}
		else{
			GameController.getInstance().cracked = false;
		}
	}


	public void onShareWechatEnd(string info){
		if(info == "true"){
			
			// A share pays 50 only when the two stored ints differ and shouldRate allows it.
			// Copying the first value into the second afterwards blocks further share rewards
			// until the first value changes.
			if(PlayerPrefs.GetInt("lsdksatoasdykeesysd") != 
			   PlayerPrefs.GetInt("sdjsdjfiewrsbfds") 
			   && GameController.getInstance().shouldRate()) {
				                        
				GameController.getInstance().addBadminton(50);
				badmintonUI.showConfirmShare(TextMgr.getInstance().getText("STR_SHARE_SUCCEED_REWARD"));
				badmintonUI.setBadmintonCount();
				PlayerPrefs.SetInt("sdjsdjfiewrsbfds", PlayerPrefs.GetInt("lsdksatoasdykeesysd"));
				PlayerPrefs.Save();
			}
			else{
				badmintonUI.showConfirmShare(TextMgr.getInstance().getText("STR_SHARE_SUCCEED"));
			}
		}
		else{
			badmintonUI.showConfirmShare(TextMgr.getInstance().getText("STR_SHARE_FAILED"));
		}
	}
	
	public void onWXInstalled(string info){
		if(info == "true"){
		}
		else{
			badmintonUI.showConfirmText(TextMgr.getInstance().getText("STR_WX_NOT_FOUND"));
		}
	}
	
	public void OnApplicationPause()
	{
		// ToFileTime counts 100-nanosecond ticks, so dividing by 10,000,000 gives seconds.
		Debug.Log("pause time:" + System.DateTime.Now.ToFileTime() / 10000000);
		using AndroidJavaClass jc = new AndroidJavaClass("com.galvevik.BadmintonEveryday.AndroidMgr");
		jc.CallStatic("checkSucceedProduct");


		recover();
	}

	public void OnApplicationFocus(){

	}

	/// <summary>
	/// A stored time of -1 means no start point yet, so the current time is recorded. Otherwise
	/// each full 3600 seconds gives 10, capped at 500. Example: a delta of 9000 gives 10 * 2 = 20,
	/// and the stored time becomes now - 1800, so the leftover half hour carries over. The method
	/// then schedules itself again every 60 seconds.
	/// </summary>
	public void recover(){
		int lastRecoverTime = GameController.getInstance().getRecoverTime();
		if(lastRecoverTime == -1){
			GameController.getInstance().setRecoverTime(currentTime());
		}
		else{
			int delta = currentTime() - lastRecoverTime;
			if(delta >= recoverRate){
				int count = 10 * (delta / recoverRate);
				if(count > 500){
					count = 500;
				}
				GameController.getInstance().addBadminton(count);
				GameController.getInstance().setRecoverTime(currentTime() - delta % recoverRate);
				PlatformMgr.getInstance().LocalPush(GameController.getInstance().getBadmintonCount());
			}
		}
		Invoke("recover",60);
	}

	int currentTime(){
		// Whole seconds as an int; callers only use the difference between two readings.
		return (int)(System.DateTime.Now.ToFileTime() / 10000000);
	}

	public void ShowOpenMusic(){
		badmintonUI.confirmBg.SetActive(true);
		badmintonUI.confirmBg.GetComponent<TweenScale>().PlayForward();
		// The fixed prompt asks the player whether to switch the music on.
		badmintonUI.confirmLabel.GetComponent<UILabel>().text = "本游戏是音乐节奏类游戏, 要打开音乐开关吗?";
	}
}
