/*
 * Holds the player's progress as one shared instance: per-round hit counters, lifetime values such
 * as shuttle count, best scores and unlocked extras, and flags read from config parameters. The
 * setters that persist a change follow one sequence: checkHackString compares a HackMgr digest of
 * the fields with the stored one, the field changes, resetHackString recomputes the digest, and
 * save writes all fields plus the digest to PlayerPrefs. Round results flow from the add*Hit
 * counters into the score and comment methods, which also set resultLevel and can unlock crazy
 * mode. UI refreshes go through badmintonCountUI, which must be assigned before those calls.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// 游戏控制器,游戏的全局控制器, 该控制器记录了全部的分值
/// </summary>
public class GameController {
	public ScoreUI scoreUI;
	/// <summary>
	/// Receives count refreshes and dialog calls; any method that touches it throws
	/// NullReferenceException while it is unassigned.
	/// </summary>
	public BadmintonCountUI badmintonCountUI;

	private static GameController instance;
	/// <summary>
	/// Shuttles left to play; a new player starts with 300, addBadminton caps it at 99999 and
	/// reduceBadminton floors it at 0.
	/// </summary>
	private int totalBadmintonCount = 300;
	private int historyScore;
	private int perfectCount;
	/// <summary>
	/// Stored as ints with 1 meaning the extra is owned; the is* accessors compare with 1.
	/// </summary>
	private int unlimited;
	private int hint;
	private int glow;
	private int historyCrazyScore;

	/// <summary>
	/// Per-round counters cleared by resetState; they are neither saved nor part of the digest.
	/// </summary>
	private int normalHit = 0;
	private int highHit = 0;
	private int badHit = 0;
	private int crazyHit = 0;
	/// <summary>
	/// Becomes 1 once a normal round ends above not passed; getCrazyMode reads it.
	/// </summary>
	private int crazyMode = 0;
	/// <summary>
	/// Set as a side effect of the two comment methods, so getResultLevel reflects whichever of
	/// them ran last.
	/// </summary>
	private EResultLevel resultLevel = EResultLevel.E_LEVEL_NOT_PASSED;
	public bool cracked = false;

	private string macAddress = "macaddress";
	/// <summary>
	/// Digest of the saved fields as last recomputed by resetHackString; saved with them and
	/// reloaded by load.
	/// </summary>
	private string hackString = string.Empty;
	
	/// <summary>
	/// PlayerPrefs key names; renaming any of them leaves values already stored under the old name
	/// unread.
	/// </summary>
	private static string macKey = "iueprquiasdflkmacsad";
	private static string badmintonKey = "jasdkjfasjdbabs";
	private static string historyScoreKey = "asdfsfsdxcvsrw";
	private static string crazyHistoryScoreKey = "aasdsdffsfsdsdwerwsdxcvsrw";
	private static string crazyModeKey = "cajkdscarazylsdsmo";
	private static string perfectCountKey = "swerwxcsdfssa";
	private static string unlimitedKey = "sadjffslkjwer";
	private static string hintKey = "hsdjfsfdintkehsdf";
	private static string glowKey = "sdfsnxcjvhdhfuwg";
	private static string firstHintKey = "sdiufyqfirsbasd";
	private static string hintOnKey = "jkdslfahinsadton";
	private static string hackStrKey = "ansfbsjbfdhse";
	private static string todayKey = "lsdksatoasdykeesysd";
	private static string downloadKey = "dafsodwndloasdsak";
	private static string recoverKey = "dsrelkdsconsvesaer";
	private int firstHint = 1;
	private int hintOn = 1;
	/// <summary>
	/// today and recoverTime start at -1 for a new player; load keeps these defaults when no save
	/// exists.
	/// </summary>
	private int today = -1;
	/// <summary>
	/// A '$'-separated list of app ids built by setDownloadApp.
	/// </summary>
	private string downloadedApp = string.Empty;
	private int recoverTime = -1;
	//for rate
	private bool todayRated = false;
	private bool isRating = false;

	/// <summary>
	/// Sets only some fields; the others take their initializers, which give the same starting
	/// values.
	/// </summary>
	private GameController() {
		highHit = 0;
		normalHit = 0;
		badHit = 0;
		resultLevel = EResultLevel.E_LEVEL_NOT_PASSED;
		this.historyScore = 0;
		this.perfectCount = 0;
		this.unlimited = 0;
		this.hint = 0;
		this.glow = 0;
		this.firstHint = 1;
		this.hintOn = 1;
		totalBadmintonCount = 300;
	}

	/// <summary>
	/// Creates the instance on the first call, without any locking.
	/// </summary>
	public static GameController getInstance() {
		if( instance == null ) {
			instance = new GameController();
		}
		return instance;
	}

	/// <summary>
	/// Asks the platform layer for the MAC address, then restores saved fields from PlayerPrefs.
	/// </summary>
	public void initData() {
		PlatformMgr.getInstance().GetMacAddress();
		load();
	}

	/// <summary>
	/// Clears only the round counters; lifetime values, perfectCount and crazyMode are kept.
	/// </summary>
	public void resetState() {
		this.highHit = 0;
		this.normalHit = 0;
		this.badHit = 0;
		this.crazyHit = 0;
		resultLevel = EResultLevel.E_LEVEL_NOT_PASSED;
	}

	public void addHighHit() {
		this.highHit ++;
	}

	public void addNormalHit() {
		this.normalHit ++;
	}

	public void addBadHit() {
		this.badHit ++;
	}

	public void addCrazyHit() {
		this.crazyHit ++;
	}

	/// <summary>
	/// Check the digest, change the field, recompute the digest, then save, so the stored digest
	/// matches the stored fields; running resetHackString after save would write a digest that no
	/// longer matches.
	/// </summary>
	public void setHintOn(int value) {
		checkHackString();
		hintOn = value;
		resetHackString();
		save();
	}

	public int getHintOn() {
		return hintOn;
	}

	public void setFirstHint() {
		checkHackString();
		firstHint = 0;
		resetHackString();
		save();
	}

	public bool isFirstHint() {
		return firstHint == 1;
	}

	public void setHint() {
		checkHackString();
		hint = 1;
		resetHackString();
		save();
		// GameObject.Find needs an active object with this exact name carrying UnlimitedCover,
		// otherwise this line throws NullReferenceException.
		GameObject.Find("HintCover").GetComponent<UnlimitedCover>().showHint();
	}

	public void setGlow() {
		checkHackString();
		glow = 1;
		resetHackString();
		save();
		GameObject.Find("GlowBadmintonCover").GetComponent<UnlimitedCover>().showGlow();
	}

	public void setUnlimited() {
		checkHackString();
		this.unlimited = 1;
		resetHackString();
		save();
		GameObject.Find("UnlimitedCover").GetComponent<UnlimitedCover>().show();
		// Refreshes the counter so it shows the 99999 that getBadmintonCount reports in unlimited
		// mode.
		badmintonCountUI.setBadmintonCount();
	}

	public bool isUnlimited() {
		return this.unlimited == 1;
	}

	public bool isHint() {
		return this.hint == 1;
	}

	public bool isGlow() {
		return this.glow == 1;
	}

	public void addBadminton(int value) {
		checkHackString();
		totalBadmintonCount += value;
		// Caps the total; for example 99950 plus 100 is stored as 99999.
		if( totalBadmintonCount > 99999) {
			totalBadmintonCount = 99999;
		}
		resetHackString();
		save();
		badmintonCountUI.setBadmintonCount();
	}

	public void reduceBadminton() {
		// Returns before any change, so in unlimited mode nothing is saved and the counter is not
		// refreshed.
		if( isUnlimited() ) {
			return;
		}
		checkHackString();
		this.totalBadmintonCount -= 1;
		// Floors at 0, so a call on an empty count leaves it at 0.
		if( totalBadmintonCount < 0 ) {
			totalBadmintonCount = 0;
		}
		resetHackString();
		save();
		badmintonCountUI.setBadmintonCount();
	}

	public void addPerfectCount() {
		checkHackString();
		perfectCount += 1;
		resetHackString();
		save();
		badmintonCountUI.setPerfectCount();
	}

	public int getCurrentCrazyScore() {
		return this.crazyHit;
	}

	public int getCurrentScore() {
		// Weighted sum capped at 999; for example 24 high, 96 normal and 0 bad hits give 120 + 288
		// = 408, the perfect score that getCommentString tests for.
		int score = this.highHit * 5 + this.normalHit * 3 + this.badHit * 1;
		if( score > 999) {
			score = 999;
		}
		return score;
	}

	public int getCurrentCrazyScoreWithPerfect() {
		// Adds one point per lifetime perfect: 120 crazy hits with perfectCount 5 give 125, capped
		// at 999.
		int score = this.crazyHit + this.perfectCount * 1;
		if( score > 999) {
			score = 999;
		}
		return score;
	}

	public int getCurrentScoreWithPerfect() {
		int score = this.highHit * 5 + this.normalHit * 3 + this.badHit * 1+ this.perfectCount * 1;
		if( score > 999) {
			score = 999;
		}
		// Sends the score as a side effect, so on a perfect round updateHighScore reports it
		// twice.
		PlatformMgr.getInstance().SendScore(score);
		return score;
	}

	public int getBadmintonCount() {
		checkHackString();
		// In unlimited mode the count is overwritten with 99999 and the digest refreshed, but
		// nothing is saved until the next setter calls save.
		if( isUnlimited()) {
			totalBadmintonCount = 99999;
			resetHackString();
		}
		return totalBadmintonCount;
	}

	public int getPerfectCount() {
		checkHackString();
		return perfectCount;
	}
	
	public int getToday() {
		checkHackString();
		return today;
	}

	public void setToday(int value) {
		checkHackString();
		today = value;
		resetHackString();
		save();
	}

	public int getHighScore() {
		return historyScore;
	}

	public int getCrazyHighScore() {
		return historyCrazyScore;
	}

	public void updateHighScore() {
		checkHackString();
		int currentScore = getCurrentScore();
		// A perfect round means all 120 shuttles were hit high or normal; it earns the
		// perfectCount bonus.
		if( isPerfect() ) {
			currentScore = getCurrentScoreWithPerfect();
		}
		// Only raises the best score; the current score is reported either way.
		if( historyScore < currentScore) {
			historyScore = currentScore;
		}
		PlatformMgr.getInstance().SendScore(currentScore);
		
		resetHackString();
		save();
	}

	public void updateCrazyHighScore() {
		checkHackString();
		int currentScore = crazyHit;
		// The bonus applies only at exactly 120 hits; 121 hits score 121 with no bonus.
		if( currentScore == 120 ) {
			currentScore = getCurrentCrazyScoreWithPerfect();
		}
		PlatformMgr.getInstance().SendCrazyScore(currentScore);
		if( historyCrazyScore < currentScore) {
			historyCrazyScore = currentScore;
		}
		resetHackString();
		save();
	}

	public String getCrazyModeCommentString() {
		// crazyHit falls into twelve bands: below 20 gives 0, then one id per ten hits up to 11 at
		// 120 or more. For example 85 hits gives CRAZY_COMMENT_7 and E_LEVEL_PASSED; 50 to 89
		// pass, 90 to 119 are great and 120 or more is perfect.
		int commentid = 0;
		if( crazyHit < 20) {
			commentid = 0;
			resultLevel = EResultLevel.E_LEVEL_NOT_PASSED;
		}
		else if( crazyHit < 30) {
			commentid = 1;
			resultLevel = EResultLevel.E_LEVEL_NOT_PASSED;
		}
		else if( crazyHit < 40 ) {
			commentid = 2;
			resultLevel = EResultLevel.E_LEVEL_NOT_PASSED;
		}
		else if( crazyHit < 50 ) {
			commentid = 3;
			resultLevel = EResultLevel.E_LEVEL_NOT_PASSED;
		}
		else if( crazyHit < 60 ) {
			commentid = 4;
			resultLevel = EResultLevel.E_LEVEL_PASSED;
		}
		else if( crazyHit < 70 ) {
			commentid = 5;
			resultLevel = EResultLevel.E_LEVEL_PASSED;
		}
		else if( crazyHit < 80 ) {
			commentid = 6;
			resultLevel = EResultLevel.E_LEVEL_PASSED;
		}
		else if( crazyHit < 90 ) {
			commentid = 7;
			resultLevel = EResultLevel.E_LEVEL_PASSED;
		}
		else if( crazyHit < 100 ) {
			commentid = 8;
			resultLevel = EResultLevel.E_LEVEL_GREAT;
		}
		else if( crazyHit < 110 ) {
			commentid = 9;
			resultLevel = EResultLevel.E_LEVEL_GREAT;
		}
		else if( crazyHit < 120 ) {
			commentid = 10;
			resultLevel = EResultLevel.E_LEVEL_GREAT;
		}
		else {
			commentid = 11;
			resultLevel = EResultLevel.E_LEVEL_PERFECT;
		}
		
		return TextMgr.getInstance().getText("CRAZY_COMMENT_" + commentid);
	}

	public String getCommentString() {
		// A normal round has 120 shuttles; the pass target is 96 normal and the great target 24
		// high, both truncated from the float products.
		int totalBadminton = 120;
		int passBadminton = (int) (totalBadminton * 0.8f);
		int greatBadminton = (int) (totalBadminton * 0.2f);
		
		// Bad hits do not count here; more than 120 good hits makes this negative, which matches
		// no branch and keeps commentid 0.
		int remainedBadminton = totalBadminton - normalHit - highHit;
		int remainedPassBadminton = passBadminton - normalHit;
		int remainedGreatBadminton = greatBadminton - highHit;
		
		int commentid = 0;
		
		if( remainedBadminton >= 60) {
			commentid = 0;
		}					
		else if( remainedBadminton>=36 && remainedBadminton < 60 ) {
			if( remainedPassBadminton >= 28 && remainedGreatBadminton >= 8 ) {
				commentid = 1;
			}
			else if( remainedPassBadminton >=28 && remainedGreatBadminton < 8 ) {
				commentid = 2;
			}
			else if( remainedPassBadminton < 28 && remainedGreatBadminton >= 8 ) {
				commentid = 3;
			}
		}
		else if( remainedBadminton >= 24 ) {
			if( remainedGreatBadminton >= 5 ) {
				commentid = 4;
			}
			else if( remainedGreatBadminton < 5) {
				commentid = 5;
			}
		}
		else if( remainedBadminton < 24 && remainedBadminton >= 20) {
			if( remainedGreatBadminton >= 5 ) {
				commentid = 6;
			}
			else {
				commentid = 7;
			}
		}
		else if( remainedBadminton < 20 && remainedBadminton >= 16 ) {
			if( remainedGreatBadminton >= 5 ) {
				commentid = 8;
			}
			else {
				commentid = 9;
			}
		}
		else if( remainedBadminton < 16 && remainedBadminton >= 12 ) {
			if( remainedGreatBadminton >= 4) {
				commentid = 10;
			}
			else {
				commentid = 11;
			}
		}
		
		else if( remainedBadminton < 12 && remainedBadminton >= 8 ) {
			if( remainedGreatBadminton >= 4) {
				commentid = 12;
			}
			else {
				commentid = 13;
			}
		}
		
		else if( remainedBadminton < 8 && remainedBadminton >= 4 ) {
			if( remainedGreatBadminton >= 3) {
				commentid = 14;
			}
			else {
				commentid = 15;
			}
		}
		
		else if( remainedBadminton < 4 && remainedBadminton > 0 ) {
			if( remainedGreatBadminton >= 2) {
				commentid = 16;
			}
			else {
				commentid = 17;
			}
		}
		
		else if( remainedBadminton == 0) {
			commentid = 18;
		}
		// The level comes from the score, not the comment: up to 325 not passed, 326 to 378
		// passed, 379 to 407 great, exactly 408 perfect; a score above 408 matches no branch and
		// leaves resultLevel as it was.
		if( getInstance().getCurrentScore() <= 325 ) {
			this.resultLevel = EResultLevel.E_LEVEL_NOT_PASSED;
		}
		else if( getInstance().getCurrentScore() <= 378 ) {
			this.resultLevel  = EResultLevel.E_LEVEL_PASSED;
		}
		else if( getInstance().getCurrentScore() <= 407 ) {
			this.resultLevel = EResultLevel.E_LEVEL_GREAT;
		}
		else if( getInstance().getCurrentScore() == 408  ){
			this.resultLevel = EResultLevel.E_LEVEL_PERFECT;
		}
		// Any level above not passed unlocks crazy mode, which saves at once.
		if( resultLevel != EResultLevel.E_LEVEL_NOT_PASSED) {
			getInstance().setCrazyMode();
		}
		return TextMgr.getInstance().getText("COMMENT_" + commentid);
	}

	public bool isPerfect() {
		// Counts only high and normal hits; bad hits are ignored.
		int remainedBadminton = 120 - normalHit - highHit;
		return remainedBadminton == 0;
	}

	public EResultLevel getResultLevel() {
		return resultLevel;
	}

	/// <summary>
	/// Writes every persisted field plus the digest, then flushes with PlayerPrefs.Save; a field
	/// left out here is lost on restart.
	/// </summary>
	private void save() {
		checkHackString();
		PlayerPrefs.SetString(macKey, macAddress);
		PlayerPrefs.SetInt(badmintonKey,totalBadmintonCount);
		PlayerPrefs.SetInt(perfectCountKey,perfectCount);
		PlayerPrefs.SetInt(historyScoreKey,historyScore);
		PlayerPrefs.SetInt(crazyHistoryScoreKey, historyCrazyScore);
		PlayerPrefs.SetInt(unlimitedKey, unlimited);
		PlayerPrefs.SetInt(hintKey, hint);
		PlayerPrefs.SetInt(glowKey, glow);
		PlayerPrefs.SetInt(firstHintKey, firstHint);
		PlayerPrefs.SetInt(hintOnKey, hintOn);
		PlayerPrefs.SetInt(todayKey, today);
		PlayerPrefs.SetString(downloadKey, downloadedApp);
		PlayerPrefs.SetInt(crazyModeKey, crazyMode);
		PlayerPrefs.SetInt(recoverKey, recoverTime);
		PlayerPrefs.SetString(hackStrKey, hackString);
		PlayerPrefs.Save();
	}

	private void load() {
		// The "none" default detects a first run: constructor defaults stay and only the digest is
		// computed, with nothing written until the first save.
		if( PlayerPrefs.GetString(macKey, "none") == "none" ) {
			resetHackString();
			Debug.Log("hack string:" + hackString);
			return;
		}
		macAddress = PlayerPrefs.GetString(macKey);
		// GetInt returns 0 for any key missing from an older save.
		totalBadmintonCount = PlayerPrefs.GetInt(badmintonKey);
		historyScore = PlayerPrefs.GetInt(historyScoreKey);
		historyCrazyScore = PlayerPrefs.GetInt(crazyHistoryScoreKey);
		perfectCount = PlayerPrefs.GetInt(perfectCountKey);
		unlimited = PlayerPrefs.GetInt(unlimitedKey);
		hint = PlayerPrefs.GetInt(hintKey);
		firstHint = PlayerPrefs.GetInt(firstHintKey);
		hintOn = PlayerPrefs.GetInt(hintOnKey);
		glow = PlayerPrefs.GetInt(glowKey);
		today = PlayerPrefs.GetInt(todayKey);
		downloadedApp = PlayerPrefs.GetString(downloadKey);
		crazyMode = PlayerPrefs.GetInt(crazyModeKey);
		recoverTime = PlayerPrefs.GetInt(recoverKey);
		Debug.Log("glow:" + glow);
		Debug.Log("hint:" + hint);
		Debug.Log("unlimited:" + unlimited);
		// Read last and not recomputed, so the next checkHackString compares the loaded fields
		// with the digest saved beside them.
		hackString = PlayerPrefs.GetString(hackStrKey);
	}

	public int getRecoverTime() {
		checkHackString();
		return recoverTime;
	}

	public void setRecoverTime(int value) {
		checkHackString();
		recoverTime = value;
		resetHackString();
		save();
	}

	public bool getCrazyMode() {
		checkHackString();
		return crazyMode == 1;
	}

	public void setCrazyMode() {
		checkHackString();
		crazyMode = 1;
		resetHackString();
		save();
	}

	private void resetHackString() {
		hackString = getHackString();
	}

	private bool checkHackString() {
		return HackMgr.getInstance().checkHackString(getHackString(), hackString);
	}

	/// <summary>
	/// Joins thirteen fields with commas in a fixed order and hands the text to HackMgr; macAddress
	/// and the round counters are not included. Adding, removing or reordering fields changes the
	/// digest for every existing save.
	/// </summary>
	private string getHackString() {
		return HackMgr.getInstance().getHackString(string.Empty +
		                                           this.totalBadmintonCount +
		                                           "," +
		                                           historyScore +
		                                           "," +
		                                           historyCrazyScore +
		                                           "," +
		                                           this.perfectCount +
		                                           "," +
		                                           this.unlimited +
		                                           "," +
		                                           this.today +
		                                           "," +
		                                           this.downloadedApp +
		                                           "," +
		                                           this.crazyMode +
		                                           "," +
		                                           this.recoverTime +
		                                           "," +
		                                           this.hint +
		                                           "," +
		                                           this.glow +
		                                           "," +
		                                           this.firstHint + 
		                                           "," + 
		                                           this.hintOn);
	}

	public void setDownloadApp(string appID) {
		checkHackString();
		// Appends '$' plus the id, so ids a then b give "$a$b"; a repeated id is appended again.
		downloadedApp = downloadedApp + "$" + appID;
		resetHackString();
		save();
	}

	public bool isAppDownloadRewardGot(string appID) {
		checkHackString();
		// The added trailing '$' lets the last id match: "$a$b$" contains "$b$", while "$ab$" does
		// not.
		if( (downloadedApp + "$").Contains("$" + appID + "$")) {
			return true;
		}
		return false;
	}

	public void setMacAddress(string macAddress) {
		// Checks the digest against the saved MAC first, then rebuilds it with the device's, saves
		// and refreshes both counters on screen.
		checkHackString();
		this.macAddress = macAddress;
		resetHackString();
		save();
		badmintonCountUI.setBadmintonCount();
		badmintonCountUI.setPerfectCount();
	}

	public string getMacAddress() {
		return this.macAddress;
	}

	/// <summary>
	/// Gets the start ADS show.
	/// </summary>
	/// <returns><c>true</c> if 展示开始画面的广告; otherwise, <c>false</c>.</returns>
	public bool getStartADShow() {
		// Null, empty or "0" means false and any other text means true; the parameter is looked up
		// up to four times.
		if( UmengMgr.getInstance().GetConfigParamForKey("start_ad") == null ||
		   UmengMgr.getInstance().GetConfigParamForKey("start_ad") == string.Empty ||
		   UmengMgr.getInstance().GetConfigParamForKey("start_ad") == "0" ) {
			return false;
		}
		return true;
	}

	public int getADRate() {
		if( UmengMgr.getInstance().GetConfigParamForKey("game_end_ad") == null ||
		   UmengMgr.getInstance().GetConfigParamForKey("game_end_ad") == string.Empty ||
		   UmengMgr.getInstance().GetConfigParamForKey("game_end_ad") == "0") {
			return 0;
		}
		// int.Parse throws FormatException when the value is not a whole number.
		return int.Parse(UmengMgr.getInstance().GetConfigParamForKey("game_end_ad"));
	}

	public bool getOtakuStore() {
		if( UmengMgr.getInstance().GetConfigParamForKey("otaku_store") == null ||
		   UmengMgr.getInstance().GetConfigParamForKey("otaku_store") == string.Empty ||
		   UmengMgr.getInstance().GetConfigParamForKey("otaku_store") == "0") {
			return false;
		}
		return true;
	}

	public bool isDomob() {
		if( UmengMgr.getInstance().GetConfigParamForKey("ad_type") == null ||
		   UmengMgr.getInstance().GetConfigParamForKey("ad_type") == string.Empty ||
		   UmengMgr.getInstance().GetConfigParamForKey("ad_type") == "0") {
			return false;
		}
		return true;
	}

	public void showNotEnoughBadminton() {
		badmintonCountUI.showConfirmNotEnoughBadminton();
	}

	public void showNotEnoughBadmintonAtStart() {
		badmintonCountUI.showNotEnoughBadmintonAtStart();
	}

	public void showConfirmStartGame() {
		badmintonCountUI.showConfirmStartGame();
	}

	public void showLocked() {
		badmintonCountUI.showLocked();
	}

	public string get360Url() {
		// Falls back to a fixed address when the parameter is null or empty.
		if( UmengMgr.getInstance().GetConfigParamForKey("360url") == null ||
		   UmengMgr.getInstance().GetConfigParamForKey("360url") == string.Empty ) {
			return "http://zhushou.360.cn/";
		}
		return UmengMgr.getInstance().GetConfigParamForKey("360url");
	}

	public bool shouldRate() {
		if( UmengMgr.getInstance().GetConfigParamForKey("rate") == null ||
		   UmengMgr.getInstance().GetConfigParamForKey("rate") == string.Empty ||
		   UmengMgr.getInstance().GetConfigParamForKey("rate") == "0") {
			return false;
		}
		return true;
	}

	public bool getRated() {
		// Stored under its own plain key, outside save and the digest, so it persists
		// independently of the other fields.
		return PlayerPrefs.GetInt("rated",0) != 0;
	}

	public void setRated() {
		PlayerPrefs.SetInt("rated", 1);
		PlayerPrefs.Save();
	}

	public bool getTodayRated() {
		return todayRated;
	}

	public void setTodayRated(bool value) {
		todayRated = value;
	}
	
	public bool getIsRating() {
		return isRating;
	}
	
	public void setIsRating(bool value) {
		isRating = value;
	}

}
