/*
 * Checks the numbers and limits behind the jobs: scoring, result levels and comments, tap windows,
 * stock bounds and costs, the save, purchases, share, rate and recovery rewards, rankings, the
 * cloud pools and JSON parsing. Each test runs inside a fresh Game, so singletons and save start
 * new. Most checks call GameController directly, and Hits sets up a round's counts without playing
 * it. Case tables put the values on either side of each edge next to each other.
 */
using System;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on, related cases grouped.</summary>
public class RuleTests
{
	/// <summary>
	/// Clears the round state first so counts from an earlier call don't add up, then adds the
	/// hits. By the sums the tests assert, high, normal and bad hits are worth 5, 3 and 1 points.
	/// </summary>
	static void Hits(int high, int normal, int bad)
	{
		GameController data = Game.Data;
		data.resetState();
		for (int i = 0; i < high; i++)
			data.addHighHit();
		for (int i = 0; i < normal; i++)
			data.addNormalHit();
		for (int i = 0; i < bad; i++)
			data.addBadHit();
	}

	[Fact]
	public void ScoreCountsHitsCapsAt999AndAddsThePerfectBonusOnlyToAPerfectRound()
	{
		using (new Game())
		{
			GameController data = Game.Data;
			Hits(1, 1, 1);
			// One hit of each kind: 5 + 3 + 1 = 9.
			Assert.Equal(9, data.getCurrentScore());
			Hits(200, 0, 0);
			// 200 high hits would be 1000 points, but the score stops at 999.
			Assert.Equal(999, data.getCurrentScore());
			// Two perfect counts make the bonus 2 for the perfect round below.
			data.addPerfectCount();
			data.addPerfectCount();
			// 23 high, 96 normal and 1 bad give 115 + 288 + 1 = 404; the bad hit makes the round
			// not perfect, so no bonus is added.
			Hits(23, 96, 1);
			Assert.False(data.isPerfect());
			data.updateHighScore();
			Assert.Equal(404, data.getHighScore());
			// 24 high and 96 normal give 408 and a perfect round, and the bonus of 2 makes 410.
			Hits(24, 96, 0);
			Assert.True(data.isPerfect());
			data.updateHighScore();
			Assert.Equal(410, data.getHighScore());
		}
	}

	[Fact]
	public void CommentBandsAndLevelEdgesAndAPassUnlocksCrazy()
	{
		using (new Game())
		{
			GameController data = Game.Data;
			// The cases come in pairs, one bad hit apart, on either side of a level edge. 0/108/1
			// scores 325 and fails while 0/108/2 scores 326 and passes; 378 passes and 379 is
			// great; 407 is great and 408 with no bad hit is perfect.
			var cases = new (int high, int normal, int bad, EResultLevel level)[] {
				(0, 108, 1, EResultLevel.E_LEVEL_NOT_PASSED), (0, 108, 2, EResultLevel.E_LEVEL_PASSED),
				(24, 86, 0, EResultLevel.E_LEVEL_PASSED), (24, 86, 1, EResultLevel.E_LEVEL_GREAT),
				(24, 95, 2, EResultLevel.E_LEVEL_GREAT), (24, 96, 0, EResultLevel.E_LEVEL_PERFECT) };
			foreach (var c in cases)
			{
				Hits(c.high, c.normal, c.bad);
				// The result is discarded; the level is read only after the comment has been
				// computed.
				data.getCommentString();
				Assert.Equal(c.level, data.getResultLevel());
				// The failing case comes first and every later case passes, so crazy mode is still
				// locked for the first case and open for the rest.
				Assert.Equal(c.level != EResultLevel.E_LEVEL_NOT_PASSED, data.getCrazyMode());
			}
			// The last case was the perfect one, so its comment is read again.
			Assert.Equal(Game.Text("COMMENT_18"), data.getCommentString());
			// 10 high and 70 normal hits score 260.
			Hits(10, 70, 0);
			Assert.Equal(Game.Text("COMMENT_3"), data.getCommentString());
			Hits(0, 0, 0);
			Assert.Equal(Game.Text("COMMENT_0"), data.getCommentString());
		}
	}

	[Fact]
	public void CrazyBandsAndTheBonusAt120Hits()
	{
		using (new Game())
		{
			GameController data = Game.Data;
			// A crazy hit is worth one point: under 50 fails, 50 passes, 90 and 119 are great and
			// 120 is perfect, and the comment index rises with the hits.
			var cases = new (int hits, int comment, EResultLevel level)[] {
				(19, 0, EResultLevel.E_LEVEL_NOT_PASSED), (49, 3, EResultLevel.E_LEVEL_NOT_PASSED),
				(50, 4, EResultLevel.E_LEVEL_PASSED), (90, 8, EResultLevel.E_LEVEL_GREAT),
				(119, 10, EResultLevel.E_LEVEL_GREAT), (120, 11, EResultLevel.E_LEVEL_PERFECT) };
			// Two perfect counts are stored, but only the 120-hit round gets them as a bonus: 120
			// + 2 = 122.
			data.addPerfectCount();
			data.addPerfectCount();
			foreach (var c in cases)
			{
				data.resetState();
				for (int i = 0; i < c.hits; i++)
					data.addCrazyHit();
				Assert.Equal(Game.Text("CRAZY_COMMENT_" + c.comment), data.getCrazyModeCommentString());
				Assert.Equal(c.level, data.getResultLevel());
				// The hits rise from case to case, so each one sets a new crazy high score.
				data.updateCrazyHighScore();
				Assert.Equal(c.hits == 120 ? 122 : c.hits, data.getCrazyHighScore());
			}
		}
	}

	[Fact]
	public void TapsAreGradedByTheirWindowsAndLockedFor033Seconds()
	{
		using (Game game = new Game())
		{
			game.Name();
			Game.Data.setFirstHint();
			game.Click("SingleButton");
			// Times in seconds after each serve, one array per shot. Shots 3 and 5 both start with
			// a tap at 0.1 that scores nothing; in shot 3 the next tap comes 0.35 s later and
			// counts, but in shot 5 it comes 0.3 s later and is still locked out.
			float[][] taps = {
				new[] { 0.4f }, new[] { 0.25f }, new[] { 0.55f }, new[] { 0.1f, 0.45f }, new[] { 0.8f },
				new[] { 0.1f, 0.4f }, new[] { 0.65f }, new float[0], new[] { 0.35f }, new[] { 0.65f } };
			game.Play((shot, isHigh) =>
			{
				// After the listed shots the round is quit, so Play reaches the score screen; Play
				// steps the frame itself.
				if (shot == taps.Length)
					Scene.Click("QuitButton");
				return shot < taps.Length ? taps[shot] : new float[0];
			});
			// normal, bad, bad, normal after an ignored tap, high, locked, outside, none, normal, high's bad
			Assert.Equal(3 + 1 + 1 + 3 + 5 + 3 + 1, Game.Data.getCurrentScore());
		}
	}

	[Fact]
	public void StockStaysBetween0And99999AndUnlimitedKeepsIt()
	{
		using (Game game = new Game())
		{
			GameController data = Game.Data;
			// Taking a shuttle from an empty stock leaves 0, and adding 200000 stops at 99999.
			Game.Stock(0);
			data.reduceBadminton();
			Assert.Equal(0, data.getBadmintonCount());
			data.addBadminton(200000);
			Assert.Equal(99999, data.getBadmintonCount());
			game.Name();
			game.Click("ShopButton");
			// With unlimited bought, the stored value under that key stays 99999 after a shuttle
			// is taken.
			Game.Get<GameMgr>("GameMgr").onIapSucceed("com.galvevik.BadmintonEveryday.unlimitedbadminton");
			data.reduceBadminton();
			Assert.Equal(99999, PlayerPrefs.GetInt("jasdkjfasjdbabs"));
		}
	}

	[Fact]
	public void StartGuardsAskForShuttlesBeforeARound()
	{
		using (Game game = new Game())
		{
			game.Name();
			Game.Data.setFirstHint();
			Game.Data.setCrazyMode();
			// A single round with 120 shuttles only warns, while crazy with 9, one short of its
			// cost of 10, asks to buy. Each case is cancelled, so the next click starts from the
			// menu again.
			var cases = new (int stock, string button, string text)[] {
				(0, "SingleButton", "NOT_ENOUGH_BADMINTON_BUY"), (120, "SingleButton", "NOT_ENOUGH_BADMINTON_START_GAME"),
				(9, "CrazyButton", "NOT_ENOUGH_BADMINTON_BUY") };
			foreach (var c in cases)
			{
				Game.Stock(c.stock);
				game.Click(c.button);
				Assert.Equal(Game.Text(c.text), Game.Label("ConfirmLabel"));
				Assert.True(Game.Shown("Menu"));
				game.Click("CancelButton");
			}
			// Exactly 10 shuttles are enough for crazy and leave 0.
			Game.Stock(10);
			game.Click("CrazyButton");
			Assert.True(Game.Shown("QuitButton"));
			Assert.Equal(0, Game.Data.getBadmintonCount());
		}
	}

	[Fact]
	public void SingleRoundTakesAShuttleEachServeAndPausesWhenEmpty()
	{
		using (Game game = new Game())
		{
			game.Name();
			Game.Data.setFirstHint();
			// With 3 shuttles the confirm answers the low-stock warning and starts the round.
			Game.Stock(3);
			game.Click("SingleButton");
			game.Click("ConfirmButton");
			// Up to 2000 frames allow the three serves to use the stock up and the empty dialog to
			// open.
			for (int i = 0; i < 2000 && !Game.Shown("ConfirmBg"); i++)
				Engine.Step();
			Assert.Equal(Game.Text("NOT_ENOUGH_BADMINTON"), Game.Label("ConfirmLabel"));
			// An empty stock pauses the round at time scale 0, and confirming resumes at 1.
			Assert.Equal(0, Time.timeScale);
			Assert.Equal(0, Game.Data.getBadmintonCount());
			game.Click("ConfirmButton");
			Assert.Equal(1, Time.timeScale);
		}
	}

	[Fact]
	public void SaveKeepsEveryValueAcrossStarts()
	{
		using (Game game = new Game())
		{
			GameController data = Game.Data;
			game.Name();
			game.Click("ShopButton");
			Game.Get<GameMgr>("GameMgr").onIapSucceed("com.galvevik.BadmintonEveryday.hint");
			Game.Get<GameMgr>("GameMgr").onIapSucceed("com.galvevik.BadmintonEveryday.glow");
			data.addBadminton(5);
			data.addPerfectCount();
			Hits(1, 0, 0);
			data.updateHighScore();
			data.addCrazyHit();
			data.updateCrazyHighScore();
			data.setToday(42);
			data.setDownloadApp("101");
			data.setCrazyMode();
			data.setRecoverTime(1234);
			data.setFirstHint();
			data.setHintOn(0);
			// The MAC is read before the restart, to compare with the one reloaded from the save.
			string mac = data.getMacAddress();
			// Start clears the singletons, so the data is fetched again after it.
			game.Start();
			data = Game.Data;
			// 305 is 300 + 5, and the high score 5 comes from one high hit. isFirstHint reads
			// false after setFirstHint, the two bought items read true and unlimited was never
			// bought.
			Assert.Equal(new object[] { 305, 1, 5, 1, 42, true, true, 1234, false, 0, true, true, false, mac },
				new object[] { data.getBadmintonCount(), data.getPerfectCount(), data.getHighScore(), data.getCrazyHighScore(),
					data.getToday(), data.isAppDownloadRewardGot("101"), data.getCrazyMode(), data.getRecoverTime(), data.isFirstHint(),
					data.getHintOn(), data.isHint(), data.isGlow(), data.isUnlimited(), data.getMacAddress() });
			// A save written by the game passes the startup check that an edited save fails.
			Assert.False(game.quit);
		}
	}

	[Fact]
	public void EachPaidProductGrantsItsItemAndDialog()
	{
		using (Game game = new Game())
		{
			game.Name();
			game.Click("ShopButton");
			GameMgr mgr = Game.Get<GameMgr>("GameMgr");
			// Each shuttle product adds its count and names it in the dialog; from 300 the stock
			// goes 2100, 3300, 4100, 4400, well under the 99999 cap.
			var shuttles = new (string product, int count)[] { ("8rmb", 1800), ("6rmb", 1200), ("4rmb", 800), ("2rmb", 300) };
			foreach (var s in shuttles)
			{
				int stock = Game.Data.getBadmintonCount();
				mgr.onIapSucceed("com.galvevik.BadmintonEveryday." + s.product);
				Assert.Equal(stock + s.count, Game.Data.getBadmintonCount());
				Assert.Equal(Game.Text("STR_GET") + s.count + Game.Text("STR_GOLD"), Game.Label("ConfirmLabel"));
			}
			mgr.onIapSucceed("com.galvevik.BadmintonEveryday.glow");
			Assert.Equal(Game.Text("GET_GLOW_ITEM"), Game.Label("ConfirmLabel"));
			// Each item sets its flag and covers its shop entry.
			Assert.True(Game.Data.isGlow() && Game.Get<UISprite>("GlowBadmintonCover").enabled);
			mgr.onIapSucceed("com.galvevik.BadmintonEveryday.hint");
			Assert.Equal(Game.Text("GET_HINT_ITEM"), Game.Label("ConfirmLabel"));
			Assert.True(Game.Data.isHint() && Game.Get<UISprite>("HintCover").enabled);
		}
	}

	[Fact]
	public void ShareRewardsOncePerStoredDayWhenRateIsOnAndReportsFailures()
	{
		using (Game game = new Game("rate", "1"))
		{
			game.Name();
			// With rate on, the first share of the stored day pays 50 (300 → 350); a second share
			// that day pays nothing and shows the plain success text.
			game.Device("onShareWechatEnd", "true");
			game.Device("onShareWechatEnd", "true");
			Assert.Equal(Game.Text("STR_SHARE_SUCCEED"), Game.Label("ConfirmLabel"));
			// Changing the stored day lets the next share pay again: 350 → 400.
			Game.Data.setToday(7);
			game.Device("onShareWechatEnd", "true");
			Assert.Equal(400, Game.Data.getBadmintonCount());
			// With rate unset, a share on a new day pays nothing.
			Environment.SetEnvironmentVariable("UMENG_rate", null);
			Game.Data.setToday(8);
			game.Device("onShareWechatEnd", "true");
			Assert.Equal(400, Game.Data.getBadmintonCount());
			game.Device("onShareWechatEnd", "false");
			Assert.Equal(Game.Text("STR_SHARE_FAILED"), Game.Label("ConfirmLabel"));
			game.Device("onWXInstalled", "false");
			Assert.Equal(Game.Text("STR_WX_NOT_FOUND"), Game.Label("ConfirmLabel"));
		}
	}

	[Fact]
	public void RecoveryIsCappedAt500AndRepeatsEveryMinute()
	{
		using (Game game = new Game())
		{
			// The current time in whole seconds of Windows file time, the unit the recover time is
			// stored in.
			int now = (int)(DateTime.Now.ToFileTime() / 10000000);
			game.Device("OnApplicationPause");
			// 100 hours would be 1000 shuttles, but recovery stops at 500: 300 → 800.
			Game.Data.setRecoverTime(now - 100 * 3600);
			game.Device("OnApplicationPause");
			Assert.Equal(800, Game.Data.getBadmintonCount());
			// One hour back and a minute of play: the running game pays 10 more, 810, without a
			// pause.
			Game.Data.setRecoverTime(now - 3600);
			game.Wait(60);
			Assert.Equal(810, Game.Data.getBadmintonCount());
		}
	}

	[Fact]
	public void RankingsHandleAnErrorStatusTheTop100TheCrazyBoardAndNoServer()
	{
		using (Game game = new Game())
		{
			// With an empty player name the board answers with an error status, and the panel
			// shows the error text.
			game.QuickRound(string.Empty);
			game.Click("RankButton");
			Assert.Equal(Game.Text("STR_RANK_ERROR"), Game.Label("RankError"));
			// Closes and reopens the panel, a second apart, so it reads the board again.
			Action reopen = () =>
			{
				game.Wait(1);
				game.Click("RankButton");
				game.Wait(1);
				game.Click("RankButton");
			};
			// The player's rank is looked up by this stored name; "me" is not among u1 to u100, so
			// it is not on the board, which fills all 100 rows.
			PlayerPrefs.SetString("playerName", "me");
			for (int i = 1; i <= 100; i++)
				Game.PostScore("badmintonhighscore", "u" + i, i);
			reopen();
			Assert.Equal(Game.Text("STR_NOT_ON_RANK"), Game.Label("MyRank"));
			Assert.Equal(100, Game.Get<UIGrid>("RankGrid").transform.childCount);
			// A score of 1000 puts "me" first.
			Game.PostScore("badmintonhighscore", "me", 1000);
			reopen();
			Assert.Equal("No.1", Game.Label("MyRank"));
			Assert.Equal("1000", Game.Label("MyScore"));
			// Without the proxy no server is reached: the panel shows the error text and the
			// player's score is 0.
			Environment.SetEnvironmentVariable("http_proxy", null);
			reopen();
			Assert.Equal(Game.Text("STR_RANK_ERROR"), Game.Label("RankError"));
			Assert.Equal("0", Game.Label("MyScore"));
			// With the proxy back, crazy mode reads its own board, where "me" has 7.
			Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + game.server.Port);
			Game.PostScore("badmintonyiquhighscore", "me", 7);
			Game.Get<TrackMgr>("TrackMgr").mode = EGameMode.GAME_MODE_CRAZY;
			reopen();
			Assert.Equal("game-crazy", Game.Get<UISprite>("ModeIcon").spriteName);
			Assert.Equal("7", Game.Label("MyScore"));
		}
	}

	[Fact]
	public void CloudPoolsLendTheirCloudsTakeThemBackAndThrottleUnder45Fps()
	{
		using (new Game())
		{
			// Each pool lends its clouds until it returns null: 200 big and 400 normal.
			ResourceMgr pools = ResourceMgr.getInstance();
			List<GameObject> big = new List<GameObject>();
			for (GameObject cloud = pools.getBigCloud(); cloud != null; cloud = pools.getBigCloud())
				big.Add(cloud);
			Assert.Equal(200, big.Count);
			int normal = 0;
			while (pools.getNormalCloud() != null)
				normal++;
			Assert.Equal(400, normal);
			Cloud drifting = big[0].GetComponent<Cloud>();
			// A cloud at z 0.01 moving at speed -5 is hidden after one frame and returned, and the
			// next request hands back that same cloud.
			drifting.transform.position = new Vector3(0, 0, 0.01f);
			drifting.speed = -5;
			drifting.gameObject.SetActive(true);
			Engine.Step();
			Assert.False(drifting.gameObject.activeInHierarchy);
			Assert.Same(big[0], pools.getBigCloud());
			foreach (GameObject cloud in big)
				pools.setBigCloudFree(cloud);
			// After all clouds are freed, at 30 fps only between 1 and 150 of 1000 requests may
			// get a cloud; at 60 fps a request succeeds again.
			pools.setFPS(30);
			int lent = 0;
			for (int i = 0; i < 1000; i++)
				if (pools.getBigCloud() != null)
					lent++;
			Assert.InRange(lent, 1, 150);
			pools.setFPS(60);
			Assert.NotNull(pools.getBigCloud());
		}
	}

	[Fact]
	public void SimpleJsonReadsTheAnswersTheGameGets()
	{
		JSONNode node = JSON.Parse("{\"status\":\"1\", \"HighscoreList\":[{\"username\":\"\\u5C0F\\u660E\",\"highscore\":\"6\"}],"
			+ " \"dayOfYear\": 348, \"ok\": true, \"rate\": 0.5}");
		Assert.Equal("1", (string)node["status"]);
		JSONArray list = node["HighscoreList"].AsArray;
		Assert.Equal(1, list.Count);
		Assert.Equal("小明", (string)list[0]["username"]);
		Assert.Equal(6, list[0]["highscore"].AsInt);
		Assert.Equal(348, node["dayOfYear"].AsInt);
		Assert.True(node["ok"].AsBool);
		Assert.Equal(0.5, node["rate"].AsDouble);
		// A missing key compares equal to null and casts to a null string; an index past the end,
		// or on a missing node, also compares equal to null.
		Assert.True(node["title"] == null);
		Assert.Null((string)node["title"]);
		Assert.True(node["HighscoreList"][1] == null);
		Assert.True(node["gameList"][0] == null);
		JSONClass text = new JSONClass();
		// A quote, a backslash and a newline come back unchanged from ToString and Parse.
		text["t"] = "a\"b\\\n";
		Assert.Equal("a\"b\\\n", (string)JSON.Parse(text.ToString())["t"]);
		// Input that ends in the middle of a value throws.
		Assert.ThrowsAny<Exception>(() => JSON.Parse("{\"a\":"));
	}
}
