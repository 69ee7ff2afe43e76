// The host's part: builds what the Unity scene would hold, once, for the program and the tests
// alike: one object of every script with its inspector values, the names the code looks up, the
// NGUI bindings, the prefabs Resources serves and the round's track. Art is a blank placeholder.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scene keeps no state of its own: Load puts every reference into the objects' fields, and
/// SubmitName and Click find objects again by name.
/// </summary>
public static class Scene
{
	/// <summary>
	/// Each object is built before any field points at it, so later steps can read earlier ones. A
	/// second run would make a second object under every name.
	/// </summary>
	public static void Load()
	{
		// The MainCamera tag is what Camera.main looks for.
		Add<Camera>("Main Camera").gameObject.tag = "MainCamera";
		Add<Example>("Example");

		// Prefabs.
		for (int i = 1; i <= 10; i++)
		{
			Cloud cloud = Add<Cloud>("cloud-" + i);
			cloud.sprite = cloud.gameObject.AddComponent<Uni2DSprite>();
			// The path joins the folder and the name, so i = 3 registers "Cloud/cloud-3".
			Resources.Register("Cloud/cloud-" + i, Engine.AsPrefab(cloud.gameObject));
		}
		Badminton shuttle = Add<Badminton>("Badminton");
		// Glow starts inactive. Both generators instantiate this one shuttle, and each copy's
		// Badminton.Start switches its glow on only at night with the glow item owned.
		shuttle.glow = Obj("Glow", shuttle.gameObject, false);
		Engine.AsPrefab(shuttle.gameObject);
		UnityEngine.Object[] seaIslands = { SeaIsland("Island-1"), SeaIsland("Island-2") };

		// This template row goes to RankMgr as playerScore, and its three medal sprites start
		// disabled.
		PlayerScore row = Add<PlayerScore>("RankRow");
		row.gameObject.AddComponent<UISprite>();
		row.rank1 = Medal("Rank1", row.gameObject);
		row.rank2 = Medal("Rank2", row.gameObject);
		row.rank3 = Medal("Rank3", row.gameObject);
		row.playerRank = Add<UILabel>("PlayerRank", row.gameObject);
		row.playerName = Add<UILabel>("PlayerName", row.gameObject);
		row.playerScore = Add<UILabel>("PlayerScore", row.gameObject);
		Engine.AsPrefab(row.gameObject);

		AppButton app = Add<AppButton>("App");
		app.gameObject.tag = "App";
		app.gameObject.AddComponent<UITexture>();
		app.arrow = Obj("Arrow", app.gameObject, false);
		app.existIcon = Obj("ExistIcon", app.gameObject, false);
		Engine.AsPrefab(app.gameObject);

		// Scenery and the court.
		GameMgr gameMgr = Add<GameMgr>("GameMgr");
		SkySea skySea = Add<SkySea>("SkySea");
		skySea.sky = Add<Uni2DSprite>("Sky", skySea.gameObject);
		skySea.sea = Add<Uni2DSprite>("Sea", skySea.gameObject);
		SeaEmitter seaEmitter = Add<SeaEmitter>("SeaEmitter");
		seaEmitter.transform.position = new Vector3(0, -10, 90);
		seaEmitter.xStart = -30;
		seaEmitter.xEnd = 30;
		seaEmitter.interval = 10;
		seaEmitter.island = seaIslands;
		Islands islands = Add<Islands>("Islands");
		// The two islands share one parent, only the second is flagged light, and both start with
		// their mesh renderers disabled.
		islands.islands = new Island[] { MakeIsland("Island", islands.gameObject, false), MakeIsland("IslandLight", islands.gameObject, true) };
		Move islandMove = islands.gameObject.AddComponent<Move>();
		Rainbow rainbow = Add<Rainbow>("Rainbow");
		rainbow.sprite = rainbow.gameObject.AddComponent<Uni2DSprite>();
		rainbow.mesh = rainbow.gameObject.AddComponent<MeshRenderer>();
		rainbow.move = rainbow.gameObject.AddComponent<Move>();
		Birds birds = Add<Birds>("Birds");
		birds.move = birds.gameObject.AddComponent<Move>();
		birds.anim = new Animator[] { Add<Animator>("Bird1", birds.gameObject), Add<Animator>("Bird2", birds.gameObject), Add<Animator>("Bird3", birds.gameObject) };
		Move cloudMove = Add<Move>("Clouds");
		Move farCloudMove = Add<Move>("FarClouds");
		SnowEmitter snow = Add<SnowEmitter>("Snow");
		snow.flakes = Obj("Flakes", snow.gameObject, false);
		// Xiamu at x −2 and Mao at x 2 stand over the player and npc generators, so
		// BadmintonGenetor's default distance of 4 carries a shuttle from one to the other: −2 + 4
		// = 2.
		Xiamu xiamu = Player<Xiamu>("Xiamu", -2);
		xiamu.huipaiSound = xiamu.gameObject.AddComponent<AudioSource>();
		Mao mao = Player<Mao>("Mao", 2);
		Talk talk = Add<Talk>("Talk");
		// There are four number voices and five ba voices, each its own AudioSource on the Talk
		// object.
		talk.numbers = Sounds(talk.gameObject, 4);
		talk.ba = Sounds(talk.gameObject, 5);
		talk.baTwice = talk.gameObject.AddComponent<AudioSource>();
		talk.baTwiceFar = talk.gameObject.AddComponent<AudioSource>();
		talk.miao = talk.gameObject.AddComponent<AudioSource>();

		// The UI: the menu waits behind the name input until a name is saved.
		GameObject ui = Obj("UI Root");
		// The menu starts inactive; NameInputBg's rootUI points at it, and SubmitName is what
		// switches it on.
		UIMgr menu = Add<UIMgr>("Menu", ui, false);
		BadmintonCountUI countUI = Add<BadmintonCountUI>("BadmintonCountUI", ui);
		StoreUI store = Add<StoreUI>("StoreUI", ui, false);
		ScoreUI score = Add<ScoreUI>("ScoreUI", ui, false);
		OtakuStoreUI otaku = Add<OtakuStoreUI>("OtakuStoreUI", ui, false);
		TrackMgr track = Add<TrackMgr>("TrackMgr");
		// RankMgr sits under an inactive RankPanel inside the score screen, and the panel is read
		// back later through its transform's parent.
		RankMgr rankMgr = Add<RankMgr>("RankMgr", Obj("RankPanel", score.gameObject, false));
		gameMgr.badmintonUI = countUI;
		Add<NameInputBg>("NameInputBg", ui).rootUI = menu.gameObject;

		// Button registers its actions in the order given, so ShopButton hides the menu and then
		// shows the store.
		Button("SingleButton", menu.gameObject, track.StartGame);
		Button("CrazyButton", menu.gameObject, track.StartCrazyGameMode);
		Button("ShopButton", menu.gameObject, menu.hide, store.show);
		// One otaku button beside the menu, for the menu, the store and the score screen alike.
		menu.otakuBtn = Button("OtakuButton", ui, otaku.Show);
		otaku.newMsgIcon = Obj("NewMsgIcon", menu.otakuBtn);
		Button("ExitButton", menu.gameObject, countUI.showConfirmExitGame);
		Add<RateButton>("RateButton", menu.gameObject);
		Add<InviteButton>("InviteButton", menu.gameObject);
		Add<Qihoo360Button>("Qihoo360Button", menu.gameObject);
		// Only this share button has shareApp set; the one on the score screen keeps the default.
		Add<ShareButton>("ShareAppButton", menu.gameObject).shareApp = true;
		RecoverHintButton recover = Add<RecoverHintButton>("RecoverHintButton", menu.gameObject);
		recover.label = Add<UILabel>("RecoverHintLabel", recover.gameObject);
		recover.label.alpha = 0;

		countUI.badmintonCountLabel = Add<UILabel>("BadmintonCount", countUI.gameObject);
		countUI.perfectCountLabel = Add<UILabel>("PerfectCount", countUI.gameObject);
		// ConfirmBg starts inactive with a disabled scale tween. CancelButton closes this same
		// object and puts back the time scale that BadmintonCountUI saved.
		GameObject confirmBg = Obj("ConfirmBg", countUI.gameObject, false);
		Tween<TweenScale>(confirmBg);
		countUI.confirmBg = confirmBg;
		countUI.confirmLabel = Add<UILabel>("ConfirmLabel", confirmBg).gameObject;
		ConfirmButton confirm = Add<ConfirmButton>("ConfirmButton", confirmBg);
		confirm.confirmBg = confirmBg;
		confirm.uiMgr = menu;
		confirm.storeUI = store;
		confirm.trackMgr = track;
		countUI.confirmButton = confirm.gameObject;
		CancelButton cancel = Add<CancelButton>("CancelButton", confirmBg);
		cancel.confirmBg = confirmBg;
		countUI.cancelButton = cancel.gameObject;
		QuitButton quit = Add<QuitButton>("QuitButton", countUI.gameObject, false);
		quit.trackMgr = track;
		countUI.quitButton = quit.gameObject;
		HintButton hint = Add<HintButton>("HintButton", countUI.gameObject, false);
		hint.sprite = hint.gameObject.AddComponent<UISprite>();
		hint.button = hint.gameObject.AddComponent<UIButton>();
		countUI.hintButton = hint.gameObject;

		// HintFrame and HintPoint are shared: TrackMgr keeps the sprites and the hint button keeps
		// their objects.
		track.hintFrame = Add<UISprite>("HintFrame", ui);
		track.hintPoint = Add<UISprite>("HintPoint", ui);
		hint.hintFrame = track.hintFrame.gameObject;
		hint.hintPoint = track.hintPoint.gameObject;
		UISprite guide = Add<UISprite>("Guide", ui);
		Tween<TweenAlpha>(guide.gameObject).to = 0;
		UISprite girl = Add<UISprite>("GuideGirl", ui, false);
		DialogButton dialog = Add<DialogButton>("GuideButton", ui, false);
		dialog.label = Add<UILabel>("GuideLabel", dialog.gameObject);
		dialog.mgr = track;
		dialog.girl = girl;

		store.rootUI = menu;
		store.otakuButton = menu.otakuBtn;
		store.scrollView = Add<UIScrollView>("StoreScroll", store.gameObject);
		string[] covers = { "GlowBadmintonCover", "HintCover", "UnlimitedCover" };
		// There are seven store items, Item0 to Item6, each with a Buy button of the same index;
		// only the first three get a cover, in the order of covers.
		for (int i = 0; i < 7; i++)
		{
			GameObject item = Obj("Item" + i, store.scrollView.gameObject);
			item.AddComponent<UISprite>();
			StoreButton buy = Add<StoreButton>("Buy" + i, item);
			buy.iapItemIndex = i;
			BoxCollider buyCollider = buy.gameObject.AddComponent<BoxCollider>();
			if (i < covers.Length)
			{
				// Every cover is an UnlimitedCover whatever its name. Its sprite and collider
				// start off, and its targetCollider is the buy button's collider, which matters
				// because Click refuses a button whose BoxCollider is disabled.
				UnlimitedCover cover = Add<UnlimitedCover>(covers[i], item);
				cover.sprite = cover.gameObject.AddComponent<UISprite>();
				cover.sprite.enabled = false;
				cover.gameObject.AddComponent<BoxCollider>().enabled = false;
				cover.targetCollider = buyCollider;
			}
		}
		Add<RestoreButton>("RestoreButton", store.gameObject);
		Button("StoreCloseButton", store.gameObject, store.hide, menu.show);

		// The score screen: its parts stay hidden until showResult brings them in.
		TweenScale scoreTween = Tween<TweenScale>(score.gameObject);
		// The score screen grows from a tenth of its size, and showResult runs when that tween
		// finishes; each part set through Part starts hidden.
		scoreTween.from = new Vector3(0.1f, 0.1f, 1);
		scoreTween.onFinished.Add(score.showResult);
		score.scoreUITweenScale = scoreTween;
		score.rankMgr = rankMgr;
		score.mgr = menu;
		score.badmintonUI = countUI;
		score.trackMgr = track;
		GameObject s = score.gameObject;
		// Part's flags say whether the part gets the alpha and scale tweens and whether it gets an
		// AudioSource; Comment gets both.
		score.commentTitle = Part("CommentTitle", s, true, true);
		score.commentBg = Part("CommentBg", s, true, false);
		score.comment = Part("Comment", s, true, true);
		score.comment.AddComponent<UILabel>();
		score.score = Part("Score", s, false, true);
		score.score.AddComponent<UILabel>();
		score.score.AddComponent<UpdateScore>();
		score.historyScore = Part("HistoryScore", s, false, false);
		score.historyScore.AddComponent<UILabel>();
		score.historyScoreBg = Part("HistoryScoreBg", s, false, false);
		score.historyScoreTitle = Part("HistoryScoreTitle", s, false, false);
		score.but = Part("But", s, true, true);
		score.but.AddComponent<UISprite>();
		score.perfect = Part("Perfect", s, false, true);
		score.great = Part("Great", s, false, true);
		score.passed = Part("Passed", s, false, true);
		score.notpassed = Part("NotPassed", s, false, true);
		score.perfectIcon = Part("PerfectIcon", s, true, false);
		score.perfectCountLabel = Part("PerfectCountLabel", s, true, false);
		// The GameObject overload of Part hides an object that is already built and adds both
		// tweens, but no sound.
		score.exitButton = Part(Button("ScoreExitButton", s, score.hide, menu.show), true);
		score.restartButton = Part(Button("RestartButton", s, score.hide, track.RestartGame), true);
		RankButton rankButton = Add<RankButton>("RankButton", s);
		rankButton.rankMgr = rankMgr;
		rankButton.trackMgr = track;
		score.rankButton = Part(rankButton.gameObject, true);
		score.shareButton = Part(Add<ShareButton>("ShareButton", s).gameObject, true);
		score.otakuButton = menu.otakuBtn;
		score.singleIcon = Part("SingleIcon", s, false, false);
		score.crazyIcon = Part("CrazyIcon", s, false, false);

		// This is the RankPanel made earlier as RankMgr's parent.
		GameObject rankPanel = rankMgr.transform.parent.gameObject;
		rankMgr.playerScore = row.gameObject;
		rankMgr.grid = Add<UIGrid>("RankGrid", rankPanel);
		rankMgr.loading = Obj("Loading", rankPanel, false);
		rankMgr.errorLabel = Add<UILabel>("RankError", rankPanel);
		rankMgr.modeIcon = Add<UISprite>("ModeIcon", rankPanel);
		rankMgr.myName = Add<UILabel>("MyName", rankPanel);
		rankMgr.myRank = Add<UILabel>("MyRank", rankPanel);
		rankMgr.myScore = Add<UILabel>("MyScore", rankPanel);
		Button("RankCloseButton", rankPanel, rankMgr.Hide);

		// The otaku store.
		GameObject o = otaku.gameObject;
		otaku.uiMgr = menu;
		otaku.storeUI = store;
		otaku.badmintonUI = countUI;
		otaku.scoreUI = score;
		otaku.eventTitle = Add<UILabel>("EventTitle", o);
		otaku.eventContent = Add<UILabel>("EventContent", o);
		otaku.dialog = Add<UILabel>("Dialog", o);
		UIGrid appGrid = Add<UIGrid>("AppGrid", o);
		appGrid.gameObject.AddComponent<UISprite>().enabled = false;
		otaku.appGridTransform = appGrid.transform;
		otaku.app = app.gameObject;
		Button("OtakuCloseButton", o, otaku.Hide);
		otaku.detailsInfo = Obj("Details", o, false);
		RewardButton reward = Add<RewardButton>("RewardBtn", o);
		reward.detailsInfo = otaku.detailsInfo;
		reward.label = Add<UILabel>("RewardLabel", o);
		// These Game-* children get no fields, so only their names tie them to the code.
		Add<UILabel>("Game-Description", otaku.detailsInfo);
		Add<UILabel>("Game-Title", otaku.detailsInfo);
		AppImage image = Add<AppImage>("Game-Image", otaku.detailsInfo);
		image.tex = image.gameObject.AddComponent<UITexture>();
		AppDownloadBtn download = Add<AppDownloadBtn>("Game-Download-Button", otaku.detailsInfo);
		download.btnSp = download.gameObject.AddComponent<UISprite>();
		download.boxCollider = download.gameObject.AddComponent<BoxCollider>();
		download.btn = download.gameObject.AddComponent<UIButton>();
		Add<UILabel>("Game-Download-Reward", otaku.detailsInfo);
		Add<UILabel>("Game-Daily-Reward", otaku.detailsInfo);
		Button("DetailsCloseButton", otaku.detailsInfo, otaku.HideDetails);

		// The round.
		track.rankMgr = rankMgr;
		track.guideGirl = girl.gameObject;
		track.guideButton = dialog.gameObject;
		track.mainTrack = Add<AudioSource>("MainTrack");
		track.planeEffect = Add<AudioSource>("PlaneEffect");
		track.playerHit = Add<AudioSource>("PlayerHit");
		track.maoHit = Add<AudioSource>("MaoHit");
		// hitInterval 0.4 and highHitInterval 0.8 match the flight times in Badminton.fly, so
		// across the 4-unit court a shuttle moves 4 / 0.4 = 10 units a second on a normal shot and
		// 5 on a high one.
		track.triggerInterval = 0.5f;
		track.hitInterval = 0.4f;
		track.hitIntervalRange = 0.1f;
		track.hitIntervalRangeAfter = 0.1f;
		track.highHitInterval = 0.8f;
		track.missIntervalRange = 0.2f;
		track.missIntervalRangeAfter = 0.2f;
		track.npcGenerator = Generator("NpcGenerator", 2, shuttle.gameObject);
		track.playerGenerator = Generator("PlayerGenerator", -2, shuttle.gameObject);
		track.guide = guide.gameObject;
		// With a rate of 50, each emitter sends its first cloud after 50 s and then one every 50
		// s, skipping a turn when the pool gives none. At the default speed of −5, a cloud from z
		// 120 reaches z 0 and returns to its pool after 24 s, and one from z 60 after 12 s.
		track.farLeftCloud = Emitter("FarLeftCloud", -30, 120, false);
		track.farLeftCloud2 = Emitter("FarLeftCloud2", -45, 140, false);
		track.farRightCloud = Emitter("FarRightCloud", 30, 120, false);
		track.farRightCloud2 = Emitter("FarRightCloud2", 45, 140, false);
		// The mid and HunluanCloud emitters draw from the big-cloud pool, and the far ones draw
		// from the normal pool.
		track.midCloud = Emitter("MidCloud", -15, 60, true);
		track.midCloud2 = Emitter("MidCloud2", 15, 60, true);
		track.hunluanCloud = Emitter("HunluanCloud", -35, 25, true);
		track.snow = snow;
		track.islandMove = islandMove;
		track.rainbow = rainbow;
		track.birds = birds;
		track.xiamu = xiamu;
		track.mao = mao;
		track.cloudMove = cloudMove;
		track.farCloudMove = farCloudMove;
		track.npcTalk = talk;
		track.skySea = skySea;
		track.islands = islands;
		track.actionType = Track();
		track.scoreUI = score;
		track.uiMgr = menu;
		track.badmintonUI = countUI;

		// Engine.Load comes last, after every field above is set.
		Engine.Load();
	}

	/// <summary>
	/// The count-in 1 2 3 4, then 120 shots, every fifth one high, each followed by rests (one,
	/// two after a high shot) so that its windows close before the next. The rests carry every
	/// other action code once.
	/// </summary>
	public static int[] Track()
	{
		// A normal shot takes normal[shot % 6] and a high shot takes high[shot / 5 % 7], so shot 0
		// gives 5, shot 4 gives 6, shot 5 gives 54 and shot 9 gives 60.
		int[] normal = { 5, 50, 51, 52, 53, 54 };
		int[] high = { 6, 60, 62, 63, 90, 91, 92 };
		// The queue holds 30 codes, and each is handed out at most once.
		Queue<int> scenery = new Queue<int>(new[] { 7, 8, 9, 12, 11, 13, 14, 15, 16, 17, 18, 70, 71, 80, 81,
			30, 31, 32, 33, 34, 35, 36, 40, 20, 38, 21, 39, 37, 22, 23 });
		List<int> track = new List<int> { 1, 2, 3, 4 };
		// rests counts rest slots across the whole track, not per shot.
		int rests = 0;
		for (int shot = 0; shot < 120; shot++)
		{
			// Shots 4, 9, 14 and so on are high: 24 of the 120.
			bool isHigh = shot % 5 == 4;
			track.Add(isHigh ? high[shot / 5 % high.Length] : normal[shot % normal.Length]);
			// Normal shots get one rest and high shots two, making 96 + 48 = 144 rests and 4 + 120
			// + 144 = 268 entries.
			for (int r = isHigh ? 2 : 1; r > 0; r--)
				track.Add(rests++ % 4 == 1 && scenery.Count > 0 ? scenery.Dequeue() : 0);
		}
		return track.ToArray();
	}

	/// <summary>The name input's submit: the name is saved, the menu opens and the input goes.</summary>
	public static bool SubmitName(string name)
	{
		// Find sees only active objects, and the input is destroyed on success, so a second call
		// returns false.
		GameObject input = GameObject.Find("NameInputBg");
		if (input == null)
			return false;
		// The name is stored as given, an empty string included, and saved before the menu shows.
		PlayerPrefs.SetString("playerName", name);
		PlayerPrefs.Save();
		// rootUI is read before Destroy removes the object that holds it.
		input.GetComponent<NameInputBg>().rootUI.SetActive(true);
		UnityEngine.Object.Destroy(input);
		return true;
	}

	/// <summary>NGUI's click: OnClick to an active object, unless its collider is switched off.</summary>
	public static bool Click(string name)
	{
		// Find sees only active objects, so a button under an inactive menu or panel cannot be
		// clicked.
		GameObject go = GameObject.Find(name);
		BoxCollider collider = go == null ? null : go.GetComponent<BoxCollider>();
		// An object with no BoxCollider stays clickable; only a collider that is present and
		// disabled stops the click.
		if (go == null || (collider != null && !collider.enabled))
			return false;
		// SendMessage reaches each component on the object that has an OnClick method.
		go.SendMessage("OnClick");
		return true;
	}

	static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		// The parent is set before SetActive, so with active = false the object stays inactive,
		// and so does everything added under it later.
		if (parent != null)
			go.transform.parent = parent.transform;
		go.SetActive(active);
		return go;
	}

	static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new()
	{
		return Obj(name, parent, active).AddComponent<T>();
	}

	static GameObject Button(string name, GameObject parent, params Action[] onClick)
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<UIButton>().onClick.AddRange(onClick);
		return go;
	}

	/// <summary>
	/// Tweens start disabled with a 0.3 s duration, so nothing plays until something enables them.
	/// </summary>
	static T Tween<T>(GameObject go) where T : UITweener, new()
	{
		T tween = go.AddComponent<T>();
		tween.enabled = false;
		tween.duration = 0.3f;
		return tween;
	}

	/// <summary>A part of the score screen, hidden, with the tweens and the sound it plays.</summary>
	static GameObject Part(string name, GameObject parent, bool tweens, bool sound)
	{
		GameObject go = Part(Obj(name, parent), tweens);
		if (sound)
			go.AddComponent<AudioSource>();
		return go;
	}

	static GameObject Part(GameObject go, bool tweens)
	{
		go.SetActive(false);
		if (tweens)
		{
			Tween<TweenAlpha>(go);
			Tween<TweenScale>(go);
		}
		return go;
	}

	static UISprite Medal(string name, GameObject row)
	{
		UISprite medal = Add<UISprite>(name, row);
		medal.enabled = false;
		return medal;
	}

	static Island MakeIsland(string name, GameObject parent, bool isLight)
	{
		Island island = Add<Island>(name, parent);
		island.sprite = island.gameObject.AddComponent<Uni2DSprite>();
		island.meshRender = island.gameObject.AddComponent<MeshRenderer>();
		island.meshRender.enabled = false;
		island.isLight = isLight;
		return island;
	}

	static GameObject SeaIsland(string name)
	{
		// This island is not flagged light, drifts at −0.05 through its Move, and is returned as
		// whatever AsPrefab gives.
		Island island = MakeIsland(name, null, false);
		island.gameObject.AddComponent<Move>().speed = -0.05f;
		return Engine.AsPrefab(island.gameObject);
	}

	static T Player<T>(string name, float x) where T : Character, new()
	{
		T player = Add<T>(name);
		// Both players stand at height 0 and depth −1; only x differs.
		player.transform.position = new Vector3(x, 0, -1);
		player.anim = player.gameObject.AddComponent<Animator>();
		player.sprite = player.gameObject.AddComponent<Uni2DSprite>();
		return player;
	}

	static AudioSource[] Sounds(GameObject go, int count)
	{
		AudioSource[] sounds = new AudioSource[count];
		for (int i = 0; i < count; i++)
			sounds[i] = go.AddComponent<AudioSource>();
		return sounds;
	}

	static BadmintonGenetor Generator(string name, float x, GameObject shuttle)
	{
		BadmintonGenetor generator = Add<BadmintonGenetor>(name);
		generator.transform.position = new Vector3(x, 1, 5);
		generator.badminton = shuttle;
		return generator;
	}

	static CloudEmitter Emitter(string name, float x, float z, bool big)
	{
		CloudEmitter emitter = Add<CloudEmitter>(name);
		// Every emitter sits at height 10 with a rate of 50; only x, z and the pool differ.
		emitter.transform.position = new Vector3(x, 10, z);
		emitter.rate = 50;
		emitter.bigCloud = big;
		return emitter;
	}
}
