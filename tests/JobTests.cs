/*
 * Each test opens a fresh Game, with a new save, new singletons and the loaded scene, then drives
 * one job as a player or device would: clicks, frame steps, taps and messages sent to GameMgr.
 * Results are read back from label texts, from which objects can be found in the scene, from the
 * GameController data and from the text printed to Console, where calls such as
 * AndroidMgr.buyProduct(2) and the analytics calls appear. Config pairs given to Game become
 * UMENG_ variables that the game reads as online config, so tests that need the rate dialog or the
 * otaku store pass them in.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One short test for each of the game's jobs, played through the example's scene.</summary>
public class JobTests
{
	[Fact]
	public void StartUpLoadsTheStockAndShowsItOnTheMacAnswer()
	{
		// Startup by itself prints the share init call and loads 300 shuttles; the labels pad the
		// stock to five digits (00300) and the perfect count to two (00).
		using (Game game = new Game())
		{
			Assert.Contains("AndroidMgr.initShare()", game.Output);
			Assert.Equal(300, Game.Data.getBadmintonCount());
			Assert.Equal("00300", Game.Label("BadmintonCount"));
			Assert.Equal("00", Game.Label("PerfectCount"));
			// The MAC read at startup must differ from this literal placeholder.
			Assert.NotEqual("macaddress", Game.Data.getMacAddress());
			game.Name();
			// Without the otaku_store config pair the menu has no otaku button; the otaku tests
			// pass "otaku_store", "1" to show it.
			Assert.False(Game.Shown("OtakuButton"));
		}
	}

	[Fact]
	public void PlayerNameOpensTheMenuNowAndAtTheNextStart()
	{
		using (Game game = new Game())
		{
			// A second of frames passes first, so the check shows that the menu waits for the name
			// and not for time.
			game.Wait(1);
			Assert.False(Game.Shown("Menu"));
			game.Name("小明");
			Assert.True(Game.Shown("Menu"));
			// Start relaunches on the same save, so the stored name skips the name input.
			game.Start();
			Assert.True(Game.Shown("Menu"));
			Assert.False(Game.Shown("NameInputBg"));
		}
	}

	[Fact]
	public void TutorialStepsThroughTheGuideAndStartsTheRound()
	{
		using (Game game = new Game())
		{
			game.Name();
			// There is no setFirstHint call here, so the single button leads into the guide
			// instead of straight into a round.
			game.Click("SingleButton");
			Assert.True(Game.Shown("GuideGirl"));
			Assert.False(Game.Shown("Menu"));
			game.Click("GuideButton");
			game.Click("GuideButton");
			// The label wraps guide text in the colour markup [000000]…[-], so the expected string
			// is built from the text key the same way.
			Assert.Equal("[000000]" + Game.Text("STR_GUIDE_1") + "[-]", Game.Label("GuideLabel"));
			// The later clicks are two seconds apart, which gives each guide step time, as
			// Game.Tutorial does.
			game.Wait(2);
			game.Click("GuideButton");
			game.Wait(2);
			game.Click("GuideButton");
			Assert.Equal("[000000]" + Game.Text("STR_GUIDE_3") + "[-]", Game.Label("GuideLabel"));
			game.Wait(2);
			game.Click("GuideButton");
			// After the last click the guide is gone and the quit button of the running round is
			// shown.
			Assert.False(Game.Shown("GuideButton"));
			Assert.True(Game.Shown("QuitButton"));
		}
	}

	[Fact]
	public void SingleRoundEndsOnTheScoreScreen()
	{
		// "rate" set to 1 makes the score screen ask for a rating, which is checked at the end.
		using (Game game = new Game("rate", "1"))
		{
			game.Name();
			game.Tutorial();
			// Perfect taps each shot in the middle of its window. The 409 below matches 24 high
			// and 96 normal hits at 5 and 3 points (408) plus the new perfect count of 1, the same
			// sums RuleTests checks.
			game.Play(Game.Perfect);
			// Twelve seconds let the score screen fill in its labels before they are read.
			game.Wait(12);
			Assert.Equal(Game.Text("COMMENT_18"), Game.Label("Comment"));
			Assert.Equal("Score15", Game.Get<UISprite>("But").spriteName);
			Assert.Equal("0409", Game.Label("Score"));
			// HistoryScore shows the best score from before this round, 0 on a new save, while the
			// stored high score already holds 409.
			Assert.Equal("0000", Game.Label("HistoryScore"));
			Assert.Equal("01", Game.Label("PerfectCount"));
			Assert.Equal(409, Game.Data.getHighScore());
			// A single round costs one shuttle per serve: 300 - 120 = 180.
			Assert.Equal(180, Game.Data.getBadmintonCount());
			Assert.True(Game.Shown("RestartButton"));
			Assert.False(Game.Shown("OtakuButton"));
			Assert.Equal(Game.Text("STR_RATE_PLEASE"), Game.Label("ConfirmLabel"));
		}
	}

	[Fact]
	public void CrazyRoundSpeedsUpAndKeepsItsOwnHighScore()
	{
		using (Game game = new Game())
		{
			game.Name();
			game.Click("CrazyButton");
			// A new save has crazy mode locked, so the first click only opens the LOCKED dialog.
			Assert.Equal(Game.Text("LOCKED"), Game.Label("ConfirmLabel"));
			game.Click("ConfirmButton");
			// setCrazyMode unlocks crazy mode directly, with no passed single round needed.
			Game.Data.setCrazyMode();
			game.Click("CrazyButton");
			// Starting a crazy round takes 10 shuttles at once: 300 → 290.
			Assert.Equal(290, Game.Data.getBadmintonCount());
			game.Play(Game.Perfect);
			// By the end of the crazy round the music pitch has risen to 1.24.
			Assert.Equal(1.24f, Game.Get<AudioSource>("MainTrack").pitch, 3);
			game.Wait(15);
			Assert.Equal(Game.Text("CRAZY_COMMENT_11"), Game.Label("Comment"));
			// With no perfect count stored, 120 crazy hits score exactly 120; that score goes to
			// the crazy high score and the single-mode high score stays 0.
			Assert.Equal("0120", Game.Label("Score"));
			Assert.Equal(120, Game.Data.getCrazyHighScore());
			Assert.Equal(0, Game.Data.getHighScore());
		}
	}

	[Fact]
	public void QuitEndsTheRoundOnTheNextFrame()
	{
		using (Game game = new Game())
		{
			game.Name();
			game.Tutorial();
			game.Wait(5);
			// Scene.Click does not step a frame, so the score UI stays hidden until the next
			// Engine.Step.
			Assert.True(Scene.Click("QuitButton"));
			Assert.False(Game.Shown("ScoreUI"));
			Engine.Step();
			Assert.True(Game.Shown("ScoreUI"));
			game.Wait(6);
			Assert.Equal("Score08", Game.Get<UISprite>("But").spriteName);
		}
	}

	[Fact]
	public void RestartPlaysTheLastModeAgainWithItsCost()
	{
		using (Game game = new Game())
		{
			game.Name();
			// setFirstHint skips the guide, so the crazy button starts a round at once.
			Game.Data.setFirstHint();
			Game.Data.setCrazyMode();
			game.Click("CrazyButton");
			game.Click("QuitButton");
			// Fifteen seconds let the crazy score screen finish, so that RestartButton can be
			// clicked.
			game.Wait(15);
			game.Click("RestartButton");
			Assert.False(Game.Shown("ScoreUI"));
			Assert.True(Game.Shown("QuitButton"));
			// Restart charges crazy's 10 shuttles again: 300 → 290 → 280.
			Assert.Equal(280, Game.Data.getBadmintonCount());
		}
	}

	[Fact]
	public void HintButtonSwitchesTheHintsAndIsStored()
	{
		using (Game game = new Game())
		{
			game.Name();
			game.Tutorial();
			// The first click turns hints off and stores 0; the second turns them back on and
			// shows the hint point.
			game.Click("HintButton");
			Assert.Equal(0, Game.Data.getHintOn());
			Assert.False(Game.Shown("HintFrame"));
			Assert.Equal("btn-hint-off", Game.Get<UISprite>("HintButton").spriteName);
			game.Click("HintButton");
			Assert.True(Game.Shown("HintPoint"));
			game.Click("QuitButton");
			game.Wait(12);
			game.Click("RestartButton");
			Assert.False(Game.Shown("HintButton"));
		}
	}

	[Fact]
	public void ConfirmActsByTheDialogTextAndCancelRestoresTheTimeScale()
	{
		using (Game game = new Game())
		{
			game.Name();
			Game.Data.setFirstHint();
			// With an empty stock the single button shows the buy dialog, and its confirm opens
			// the store instead of starting a round.
			Game.Stock(0);
			game.Click("SingleButton");
			Assert.Equal(Game.Text("NOT_ENOUGH_BADMINTON_BUY"), Game.Label("ConfirmLabel"));
			game.Click("ConfirmButton");
			Assert.True(Game.Shown("StoreUI"));
			Assert.False(Game.Shown("ConfirmBg"));
			game.Click("StoreCloseButton");
			// With 50 shuttles the dialog is the start warning instead, and its confirm starts the
			// round.
			Game.Stock(50);
			game.Click("SingleButton");
			game.Click("ConfirmButton");
			Assert.True(Game.Shown("QuitButton"));
			// The time scale is set to a value other than 1, so the check shows that cancel
			// restores the scale from before the dialog rather than setting 1.
			Time.timeScale = 0.5f;
			Game.Get<BadmintonCountUI>("BadmintonCountUI").showConfirmExitGame();
			game.Click("CancelButton");
			Assert.Equal(0.5f, Time.timeScale);
			// The music prompt replaces the exit dialog; confirming it closes the dialog without
			// quitting and leaves time at scale 1.
			game.Device("ShowOpenMusic");
			game.Click("ConfirmButton");
			Assert.False(Game.Shown("ConfirmBg"));
			Assert.Equal(1, Time.timeScale);
		}
	}

	[Fact]
	public void ExitDialogPausesAndQuitsOrResumes()
	{
		using (Game game = new Game())
		{
			game.Name();
			game.Click("ExitButton");
			Assert.Equal(Game.Text("EXIT_GAME"), Game.Label("ConfirmLabel"));
			// The exit dialog pauses time at scale 0, and cancel sets it back to 1.
			Assert.Equal(0, Time.timeScale);
			game.Click("CancelButton");
			Assert.Equal(1, Time.timeScale);
			// The game hands Escape to the platform exit call, which shows up in the printed
			// output.
			Engine.PressKey(KeyCode.Escape);
			Engine.Step();
			Assert.Contains("AndroidMgr.exitGame()", game.Output);
			game.Click("ExitButton");
			// Game sets quit from Application.quitting, so it stays false until the dialog is
			// confirmed.
			Assert.False(game.quit);
			game.Click("ConfirmButton");
			Assert.True(game.quit);
		}
	}

	[Fact]
	public void RankingsShowTheBoardWithMedalsAndThePlayersRank()
	{
		using (Game game = new Game())
		{
			// These scores are on the test server's board before the game reads it; the player's
			// own entry ends up fourth.
			Game.PostScore("badmintonhighscore", "a", 400);
			Game.PostScore("badmintonhighscore", "b", 300);
			Game.PostScore("badmintonhighscore", "c", 1);
			game.QuickRound();
			game.Click("RankButton");
			Assert.Equal("game-single", Game.Get<UISprite>("ModeIcon").spriteName);
			// Rows are found by their rank as a name. Rows 1 and 3 show their medals, and row 4
			// shows the same No.4 as the player's own rank label.
			Assert.True(Game.Get<PlayerScore>("1").rank1.enabled);
			Assert.Equal("b", Game.Get<PlayerScore>("2").playerName.text);
			Assert.True(Game.Get<PlayerScore>("3").rank3.enabled);
			Assert.Equal("No.4", Game.Get<PlayerScore>("4").playerRank.text);
			Assert.Equal("No.4", Game.Label("MyRank"));
			Assert.Equal("" + Game.Data.getHighScore(), Game.Label("MyScore"));
			// After a second's wait, a click on the same button closes the panel.
			game.Wait(1);
			game.Click("RankButton");
			Assert.False(Game.Shown("RankPanel"));
		}
	}

	[Fact]
	public void StoreRefusesUnpaidAndGrantsPaidPurchases()
	{
		using (Game game = new Game())
		{
			game.Name();
			game.Click("ShopButton");
			// The purchase call is printed at once; the failure dialog appears after the next
			// frame.
			game.Click("Buy2");
			Assert.Contains("AndroidMgr.buyProduct(2)", game.Output);
			Engine.Step();
			Assert.Equal(Game.Text("STR_IAP_FAILED"), Game.Label("ConfirmLabel"));
			// onIapSucceed is called directly with the unlimited product's id, as the platform
			// would call it after a payment.
			Game.Get<GameMgr>("GameMgr").onIapSucceed("com.galvevik.BadmintonEveryday.unlimitedbadminton");
			Assert.Equal(Game.Text("STR_GET") + Game.Text("STR_UNLIMITED"), Game.Label("ConfirmLabel"));
			// Unlimited shows 99999 and covers the item, so its buy button can no longer be
			// clicked.
			Assert.Equal("99999", Game.Label("BadmintonCount"));
			Assert.True(Game.Get<UISprite>("UnlimitedCover").enabled);
			Assert.False(Scene.Click("Buy2"));
			// The payment is reported to analytics as 12 cash, 1 item at price 12; the call is
			// printed because logging is on.
			Assert.Contains("Umeng Pay 12 AppStore UnlimitedBadminton 1 12", game.Output);
			// onIAPFree with "true" closes the store back to the menu after one more frame.
			game.Device("onIAPFree", "true");
			Engine.Step();
			Assert.False(Game.Shown("StoreUI"));
			Assert.True(Game.Shown("Menu"));
		}
	}

	[Fact]
	public void RestoreCallsNothingOnThisPlatform()
	{
		using (Game game = new Game())
		{
			game.Name();
			game.Click("ShopButton");
			// The output length is taken before the click; if it is unchanged afterwards, the
			// restore button printed nothing.
			int printed = game.Output.Length;
			game.Click("RestoreButton");
			Assert.Equal(printed, game.Output.Length);
			Assert.False(Game.Shown("ConfirmBg"));
		}
	}

	[Fact]
	public void OtakuStoreListsTheAppsAndShowsTheirDetails()
	{
		// "otaku_store" set to 1 turns the otaku store on; its app list comes from the apps.json
		// the test server is given, which lists two apps.
		using (Game game = new Game("otaku_store", "1"))
		{
			game.Name();
			game.Click("OtakuButton");
			Assert.False(Game.Shown("Menu"));
			Assert.False(Game.Shown("BadmintonCountUI"));
			Assert.Equal("宅店", Game.Label("EventTitle"));
			// The reward button's stored day is today's day of the year.
			Assert.Equal(DateTime.Now.DayOfYear, Game.Get<RewardButton>("RewardBtn").today);
			Assert.Equal(2, GameObject.FindGameObjectsWithTag("App").Length);
			// One icon fetch is printed for each listed app.
			Assert.Equal(2, game.Output.Split("Fetching app icon").Length - 1);
			// Clicking the app named "1" opens its details, with its title and a daily reward of
			// 15.
			game.Click("1");
			Assert.Equal("小猫钓鱼", Game.Label("Game-Title"));
			Assert.Equal(Game.Text("DAILY_REWARD") + 15 + Game.Text("STR_GOLD"), Game.Label("Game-Daily-Reward"));
			Assert.True(Game.Shown("Arrow"));
			game.Click("DetailsCloseButton");
			Assert.False(Game.Shown("Details"));
			game.Click("OtakuCloseButton");
			Assert.False(Game.Shown("OtakuStoreUI"));
			Assert.True(Game.Shown("Menu"));
			// Closing the store brings back the menu and the stock UI it hid.
			Assert.True(Game.Shown("BadmintonCountUI"));
		}
	}

	[Fact]
	public void AppRewardsPayDownloadsOnceAndInstalledAppsOnceADay()
	{
		using (Game game = new Game("otaku_store", "1"))
		{
			game.Name();
			game.Click("OtakuButton");
			foreach (GameObject app in GameObject.FindGameObjectsWithTag("App"))
				app.GetComponent<AppButton>().isExist = true;
			game.Click("RewardBtn");
			// The first reward of the day gives 300 + 300 for the downloads + 24 for the installed
			// apps = 624.
			Assert.Equal(300 + (10 + 20) * 10 + (5 + 3) * 3, Game.Data.getBadmintonCount());
			game.Click("RewardBtn");
			// A second click on the same day pays nothing and says so.
			Assert.Equal(Game.Text("REWARD_ALREADY_GOT"), Game.Label("RewardLabel"));
			// Moving the stored day on by one makes it a new day: the installed apps pay their 24
			// again but the downloads do not, so 624 + 24 = 648.
			Game.Get<RewardButton>("RewardBtn").today++;
			game.Click("RewardBtn");
			Assert.Equal(300 + 300 + 2 * 24, Game.Data.getBadmintonCount());
		}
	}

	[Fact]
	public void ShareSendsTheScreenshotOrTheAppAndRewardsSuccess()
	{
		using (Game game = new Game("rate", "1"))
		{
			// QuickRound ends on the score screen, where ShareButton saves a screenshot into the
			// save folder and passes its path to the platform.
			game.QuickRound();
			game.Click("ShareButton");
			string shot = Application.persistentDataPath + "/screenshot.png";
			Assert.Contains("AndroidMgr.shareImg(" + shot + ")", game.Output);
			Assert.True(File.Exists(shot));
			// ScoreExitButton leads back to the menu, where the app itself can be shared.
			game.Click("ScoreExitButton");
			game.Click("ShareAppButton");
			Assert.Contains("AndroidMgr.shareApp(", game.Output);
			int stock = Game.Data.getBadmintonCount();
			// A successful share reported by the device pays 50 shuttles and shows the reward
			// dialog.
			game.Device("onShareWechatEnd", "true");
			Assert.Equal(Game.Text("STR_SHARE_SUCCEED_REWARD"), Game.Label("ConfirmLabel"));
			Assert.Equal(stock + 50, Game.Data.getBadmintonCount());
		}
	}

	[Fact]
	public void RateOpensTheRatePageAndRewardsTheReturnOnce()
	{
		// "360url" sets the page that the rate dialog opens.
		using (Game game = new Game("rate", "1", "360url", "http://rate.test/"))
		{
			game.QuickRound();
			Assert.Equal(Game.Text("STR_RATE_PLEASE"), Game.Label("ConfirmLabel"));
			game.Click("ConfirmButton");
			Assert.Contains("AndroidMgr.openUrl(http://rate.test/)", game.Output);
			int stock = Game.Data.getBadmintonCount();
			// The first return from the background after the page was opened pays the rate reward;
			// the second pays nothing more, so the stock rises by 500 once.
			game.Device("onBackFromBackground");
			Assert.Equal(Game.Text("STR_RATED_REWARD"), Game.Label("ConfirmLabel"));
			game.Device("onBackFromBackground");
			Assert.Equal(stock + 500, Game.Data.getBadmintonCount());
		}
	}

	[Fact]
	public void InviteAnd360ButtonsCallTheDevice()
	{
		using (Game game = new Game())
		{
			game.Name();
			game.Click("InviteButton");
			game.Click("Qihoo360Button");
			Assert.Contains("AndroidMgr.inviteFriends()", game.Output);
			Assert.Contains("AndroidMgr.openUrl(http://zhushou.360.cn/detail/index/soft_id/100084)", game.Output);
		}
	}

	[Fact]
	public void PauseRecoversTenShuttlesAnHourAway()
	{
		using (Game game = new Game())
		{
			// The first pause stores the current time as the recover time, in whole seconds of
			// Windows file time.
			game.Device("OnApplicationPause");
			int now = (int)(DateTime.Now.ToFileTime() / 10000000);
			Assert.True(Math.Abs(Game.Data.getRecoverTime() - now) <= 1);
			// The recover time is set three hours and 100 seconds back. The three whole hours pay
			// 10 each (300 → 330), and the recover time moves on by those hours only, which leaves
			// the 100 seconds to count later.
			Game.Data.setRecoverTime(now - 3 * 3600 - 100);
			game.Device("OnApplicationPause");
			Assert.Equal(330, Game.Data.getBadmintonCount());
			Assert.True(Math.Abs(Game.Data.getRecoverTime() - (now - 100)) <= 1);
		}
	}

	[Fact]
	public void ChangedSaveWithTheOldDigestQuits()
	{
		using (Game game = new Game())
		{
			// The save is a JSON file in persistentDataPath, under the temporary data folder that
			// Game sets for each test.
			string file = Application.persistentDataPath + "/PlayerPrefs.json";
			// One stored value is changed from 300 to 99999, and the rest of the file, digest
			// included, stays as it was written.
			File.WriteAllText(file, File.ReadAllText(file).Replace("\"jasdkjfasjdbabs\":300", "\"jasdkjfasjdbabs\":99999"));
			// Reloading the changed save prints "data changed" and quits through
			// Application.quitting.
			game.Start();
			Assert.Contains("data changed", game.Output);
			Assert.True(game.quit);
		}
	}

	[Fact]
	public void SceneryFollowsTheTrack()
	{
		using (Game game = new Game())
		{
			game.Name();
			game.Click("ShopButton");
			// The glow item is bought first, because the glow checked at night needs it.
			Game.Get<GameMgr>("GameMgr").onIapSucceed("com.galvevik.BadmintonEveryday.glow");
			game.Click("StoreCloseButton");
			game.Tutorial();
			Assert.Equal(5, Game.Get<Xiamu>("Xiamu").transform.position.z);
			Assert.Contains(Enumerable.Range(1, 10), i => Game.Shown("cloud-" + i));
			// The loop steps until the shuttle shows, then one more frame, to check that there is
			// no glow by day.
			for (int i = 0; i < 600 && !Game.Shown("Badminton"); i++)
				Engine.Step();
			Engine.Step();
			Assert.False(Game.Shown("Glow"));
			// Up to 20000 frames run until Badminton.isNight turns on; by then the sprite's vertex
			// colour is down to red 51.
			for (int i = 0; i < 20000 && !Badminton.isNight; i++)
				Engine.Step();
			Assert.Equal(51, Game.Get<Mao>("Mao").sprite.VertexColor.r);
			game.Wait(6);
			Assert.Equal(201, Game.Get<SkySea>("SkySea").sky.VertexColor.r);
			// At night the glow appears within 120 frames.
			for (int i = 0; i < 120 && !Game.Shown("Glow"); i++)
				Engine.Step();
			Assert.True(Game.Shown("Glow"));
		}
	}

	[Fact]
	public void RecoverHintShowsItsLabelForThreeSeconds()
	{
		using (Game game = new Game())
		{
			game.Name();
			game.Click("RecoverHintButton");
			// The label shows at full alpha and is fully faded three seconds later.
			Assert.Equal(1, Game.Get<UILabel>("RecoverHintLabel").alpha);
			game.Wait(3);
			Assert.Equal(0, Game.Get<UILabel>("RecoverHintLabel").alpha);
		}
	}

	[Fact]
	public void OnlineConfigFlagsAreReadAndResultEventsPrinted()
	{
		// Start ad on, end-of-game ad rate 3, ad type 0 and otaku store on; keys that are not set,
		// such as rate and 360url, give the defaults checked below.
		using (Game game = new Game("start_ad", "1", "game_end_ad", "3", "ad_type", "0", "otaku_store", "1"))
		{
			Assert.True(Game.Data.getStartADShow());
			Assert.Equal(3, Game.Data.getADRate());
			Assert.False(Game.Data.isDomob());
			Assert.False(Game.Data.shouldRate());
			Assert.Equal("http://zhushou.360.cn/", Game.Data.get360Url());
			game.QuickRound();
			Assert.True(Game.Shown("OtakuButton"));
			game.Click("OtakuButton");
			Assert.True(Game.Shown("OtakuStoreUI"));
			// The quick round's result reaches the analytics log as the event printed here.
			Assert.Contains("Umeng Event failed", game.Output);
		}
	}

	[Fact]
	public void MusicPromptAsksToTurnTheMusicOn()
	{
		using (Game game = new Game())
		{
			// The device message alone opens the confirm dialog with the music prompt.
			game.Device("ShowOpenMusic");
			Assert.True(Game.Shown("ConfirmBg"));
			Assert.Contains("打开音乐", Game.Label("ConfirmLabel"));
		}
	}
}
