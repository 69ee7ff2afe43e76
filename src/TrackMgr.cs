/*
 * Drives one rhythm round. A start method resets the scene and the state, and startMainTrack runs
 * four seconds later. Update then steps through actionType, one entry every triggerInterval
 * seconds. Each code fires NPC shots, character moves, voice lines, or light and weather changes.
 * An NPC shot restarts hittedElapsedTime, and the player's touch is graded against hitInterval or
 * highHitInterval as a good hit, a bad hit or nothing. Once stepIndex reaches the end of
 * actionType, Update calls gameOver.
 */
using UnityEngine;

public class TrackMgr : MonoBehaviour {
	public RankMgr rankMgr;
	public UISprite hintFrame;
	public UISprite hintPoint;

	public GameObject guideGirl;
	public GameObject guideButton;

	public AudioSource mainTrack;
	public AudioSource planeEffect;
	
	/// <summary>
	/// Seconds between script steps. Update subtracts it instead of zeroing elapsedTime, so
	/// leftover time carries into the next step.
	/// </summary>
	public float triggerInterval;
	/// <summary>
	/// Windows in seconds, measured from the NPC shot. For a normal shot, a good hit lies between
	/// hitInterval - hitIntervalRange and hitInterval + hitIntervalRangeAfter, and the miss ranges
	/// around the same centre give a bad hit. High shots are centred on highHitInterval.
	/// </summary>
	public float hitInterval , hitIntervalRange, hitIntervalRangeAfter, highHitInterval, missIntervalRange, missIntervalRangeAfter;
	
	public  BadmintonGenetor npcGenerator;
	public  BadmintonGenetor playerGenerator;
	
	public GameObject guide;
	
	public CloudEmitter farLeftCloud,farRightCloud;
	public CloudEmitter farLeftCloud2,farRightCloud2;
	public CloudEmitter midCloud,midCloud2;
	public  CloudEmitter hunluanCloud;

    public SnowEmitter snow;
	public Move islandMove;
	public Rainbow rainbow;
	public Birds birds;
	public Xiamu xiamu;
	public Mao mao;
	
	public Move cloudMove;
	public Move farCloudMove;
	public Talk npcTalk;

	public SkySea skySea;
	
	public AudioSource playerHit;
	public AudioSource maoHit;
	
	public Islands islands;
	
	/// <summary>
	/// Script of step codes, run in order. Codes not handled in doStep, such as 10 or 19, do
	/// nothing but still use up a step.
	/// </summary>
	public int[] actionType;
	
	public ScoreUI scoreUI;
	
	public UIMgr uiMgr;
	
	public BadmintonCountUI badmintonUI;
	
	public EGameMode mode;
	
	/// <summary>
	/// Stays false until startMainTrack runs, so Update ignores the four-second lead-in and
	/// everything after gameOver.
	/// </summary>
	bool isPlaying;
	/// <summary>
	/// Set to 1 after a normal NPC shot and 2 after a high one. checkInput picks its grading
	/// windows by this value, and with 0 a touch grades nothing.
	/// </summary>
	int hitType;
	/// <summary>
	/// Set once a touch is graded as a good or bad hit. It blocks further touches and freezes
	/// hittedElapsedTime until the next NPC shot clears it.
	/// </summary>
	bool hitted;
	float hitTime;
	
	float elapsedTime;
	int stepIndex;
	
	float hitTime1;
	float hitTime2 = 100;
	
	/// <summary>
	/// Seconds since the last NPC shot. Touches are graded on this value.
	/// </summary>
	float hittedElapsedTime= 0;
	
	int checkTurn = -1;
	
	/// <summary>
	/// Distances passed as the second argument to mao.move.
	/// </summary>
	static int DIS_SUPER_FAR=60,DIS_FAR=40,DIS_MID=20,DIS_NORMAL=5;
		

	void Start () {
		isPlaying = false;
		hitType = 0;
		hitted = false;
		hitTime = 0.0f;
		elapsedTime = 0.0f;
	}
	
	/// <summary>
	/// Replays in the current mode, so single mode goes through all of StartGame's checks again.
	/// </summary>
	public void RestartGame()
	{	rankMgr.Hide();
		if(mode == EGameMode.GAME_MODE_SINGLE)
		{
			StartGame();
		}
		else
		{
			this.StartCrazyGameMode();
		}
		
	}
	
	/// <summary>
	/// Starts a single round without StartGame's first-hint and low-count confirmation checks,
	/// refusing only when no shuttles remain. Apart from that it does the same setup as StartGame
	/// and also plays the plane effect.
	/// </summary>
	public void StartGameImmediately()
	{   
		rankMgr.Hide();
		if(GameController.getInstance().getBadmintonCount()<=0)
		{
			GameController.getInstance().showNotEnoughBadmintonAtStart();
			uiMgr.show();
			return;
		}
		planeEffect.Play();
		mode = EGameMode.GAME_MODE_SINGLE;
		Time.timeScale = 1;
		mainTrack.pitch = 1;
		uiMgr.hide();
		turnToDay();
		xiamu.turnColor(1);
		mao.turnColor(1);
		
		badmintonUI.showQuitButton();
		badmintonUI.showHintButton();
		
		GameController.getInstance().resetState();
		xiamu.playIdle();
        mao.playIdle();
        xiamu.move(-2,5);
        mao.move(2,DIS_NORMAL);
		// Called by name. isPlaying stays false until startMainTrack runs at this point.
		Invoke("startMainTrack",4.0f);
		guide.GetComponent<UISprite>().alpha = 1;
		
		midCloud.rate = 10;
		midCloud2.rate = 10;
		hunluanCloud.rate = 1;
		farLeftCloud.rate = 20;
		farLeftCloud2.rate = 50;
		farRightCloud.rate = 20;
		farRightCloud2.rate = 50;
		
		islands.gameObject.transform.position = new Vector3(0,-5,2.5f);
		rainbow.gameObject.transform.position = new Vector3(10,-2,30);
		hunluanCloud.gameObject.transform.position = new Vector3(-35,0,25);
		hunluanCloud.move(-35,25);
		snow.hideSnow();
		birds.gameObject.SetActive(true);
		rainbow.reset();
		islands.reset();
		birds.reset();
		
		setIslandSpeed(0);
		
		
		// Update ignores frames until startMainTrack, and the script restarts at its first entry.
		isPlaying = false;
		stepIndex = 0;
		hitType = 0;
		hitted = false;
		hitTime = 0.0f;
		elapsedTime = 0.0f;
	}
	
	public void StartGame()
	{	
		// The first-hint guide takes over instead of the round, and nothing else is reset.
		if(GameController.getInstance().isFirstHint())
		{
			guideGirl.SetActive(true);
			guideButton.SetActive(true);
			uiMgr.hide();
			return;
		}
		
		
		if(GameController.getInstance().getBadmintonCount()<=0)
		{
			GameController.getInstance().showNotEnoughBadmintonAtStart();
			uiMgr.show();
			return;
		}
		
		// With 1 to 120 shuttles the game asks for confirmation instead of starting, and with more
		// than 120 it starts directly.
		if(GameController.getInstance().getBadmintonCount()<=120)
		{
			GameController.getInstance().showConfirmStartGame();
			uiMgr.show();
			return;
		}
		
		mode = EGameMode.GAME_MODE_SINGLE;
		Time.timeScale = 1;
		mainTrack.pitch = 1;
		uiMgr.hide();
		turnToDay();
		xiamu.turnColor(1);
		mao.turnColor(1);
		
		badmintonUI.showQuitButton();
		badmintonUI.showHintButton();
		
		GameController.getInstance().resetState();
		xiamu.playIdle();
        mao.playIdle();
        xiamu.move(-2,5);
        mao.move(2,DIS_NORMAL);
		Invoke("startMainTrack",4.0f);
		guide.GetComponent<UISprite>().alpha = 1;
		
		midCloud.rate = 10;
		midCloud2.rate = 10;
		hunluanCloud.rate = 1;
		farLeftCloud.rate = 20;
		farLeftCloud2.rate = 50;
		farRightCloud.rate = 20;
		farRightCloud2.rate = 50;
		
		islands.gameObject.transform.position = new Vector3(0,-5,2.5f);
		rainbow.gameObject.transform.position = new Vector3(10,-2,30);
		hunluanCloud.gameObject.transform.position = new Vector3(-35,0,25);
		hunluanCloud.move(-35,25);
		snow.hideSnow();
		birds.gameObject.SetActive(true);
		rainbow.reset();
		islands.reset();
		birds.reset();
		
		setIslandSpeed(0);
		
		
		isPlaying = false;
		stepIndex = 0;
		hitType = 0;
		hitted = false;
		hitTime = 0.0f;
		elapsedTime = 0.0f;
	}
	
	public  void StartCrazyGameMode()
	{
		if(!GameController.getInstance().getCrazyMode())
		{
			GameController.getInstance().showLocked();
			uiMgr.show();
			return;
			
		}
		// Crazy mode needs at least 10 shuttles and charges all 10 up front, one call at a time.
		// Its shots then speed up time instead of taking shuttles.
		if(GameController.getInstance().getBadmintonCount()<10)
		{

			GameController.getInstance().showNotEnoughBadmintonAtStart();
			uiMgr.show();
			return;

		}
		
		for(int i =0;i<10;i++)
			GameController.getInstance().reduceBadminton();
		
		Time.timeScale = 1;
		mainTrack.pitch = 1;
		mode = EGameMode.GAME_MODE_CRAZY;
		uiMgr.hide();
		turnToDay();
		xiamu.turnColor(1);
		mao.turnColor(1);
		
		// Only the quit button is shown, since the hint button is not part of crazy mode.
		badmintonUI.showQuitButton();
		
		GameController.getInstance().resetState();
		xiamu.playIdle();
        mao.playIdle();
        xiamu.move(-2,5);
        mao.move(2,DIS_NORMAL);
		Invoke("startMainTrack",4.0f);
		guide.GetComponent<UISprite>().alpha = 1;
		
		midCloud.rate = 10;
		midCloud2.rate = 10;
		hunluanCloud.rate = 1;
		farLeftCloud.rate = 20;
		farLeftCloud2.rate = 50;
		farRightCloud.rate = 20;
		farRightCloud2.rate = 50;
		
		islands.gameObject.transform.position = new Vector3(0,-5,2.5f);
		rainbow.gameObject.transform.position = new Vector3(10,-2,30);
		hunluanCloud.gameObject.transform.position = new Vector3(-35,0,25);
		hunluanCloud.move(-35,25);
		snow.hideSnow();
		birds.gameObject.SetActive(true);
		rainbow.reset();
		islands.reset();
		birds.reset();
		
		setIslandSpeed(0);
		
		
		isPlaying = false;
		stepIndex = 0;
		hitType = 0;
		hitted = false;
		hitTime = 0.0f;
		elapsedTime = 0.0f;
	}
	
	/// <summary>
	/// Runs the first step right away. After that, elapsedTime counts toward the next step in
	/// Update.
	/// </summary>
	public void startMainTrack()
	{
		isPlaying = true;
		setCloudSpeed(-0.15f);
		setIslandSpeed(-0.01f);
		guide.GetComponent<TweenAlpha>().enabled = true;
		guide.GetComponent<TweenAlpha>().PlayForward();
		mainTrack.Play();
		midCloud.rate = 2;
		midCloud2.rate = 2;
		doStep();
	}
	
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape))
			PlatformMgr.getInstance().exitHeGame();
		
		if(!isPlaying)
		{
			return;
		}
		
		
		// Reaching the end of the script, whether by play or through ForceGameOver, ends the round
		// on this frame.
		if(stepIndex >= actionType.Length)
		{
			gameOver();
			return;
		}
		
		elapsedTime += Time.deltaTime;
		
		if(hitted == false)
			hittedElapsedTime += Time.deltaTime;
		// For example, with triggerInterval 0.5 and elapsedTime reaching 0.52, one step runs and
		// 0.02 carries over. At most one step runs per frame.
		if(elapsedTime >= triggerInterval)
		{
			elapsedTime -= triggerInterval;
			
			doStep();
		}
		checkInput();
		
	}
	
	/// <summary>
	/// Runs the action for the current code and always advances stepIndex, including for unknown
	/// codes. Codes 1-4 count aloud, 5 and 6 are normal and high NPC shots, 7-9 and 12 move mao,
	/// and 11-18 are voice lines. Codes 20-23 change the light, 30-40 change clouds, birds, snow
	/// and speed, and 50-92 combine a shot with a move or a voice line.
	/// </summary>
	void doStep()
	{
		if(stepIndex >= actionType.Length)
		{
			return;
		}
		
		switch(actionType[stepIndex])
		{
		case 0:
			break;
		case 1:
			sayNumber(1);
			break;
		case 2:
			sayNumber(2);
			break;
		case 3:
			sayNumber(3);
			break;
		case 4:
			sayNumber(4);
			break;
		case 5:
			playHit();
			xiamu.playReadyNormal();
			// Each shot code restarts this clock, which the player's touch is timed from.
			hittedElapsedTime = 0;
			break;
		case 6:
			playHighHit();
			xiamu.playReadyFar();
			hittedElapsedTime = 0;
			break;
		case 7:
			mao.move(5,DIS_MID);
			break;
		case 8:
			mao.move(5,DIS_FAR);
			break;
		case 9:
			mao.move(5,DIS_SUPER_FAR);
			break;
		case 11:
			npcTalk.playBaTwice();
			break;
		case 12:
			mao.move(2,DIS_NORMAL);
			break;
		case 13:
			mao.move(2,DIS_NORMAL);
			npcTalk.playBaTwice();
			break;
		case 14:
			npcTalk.playBa(1);
			break;
		case 15:
			npcTalk.playBa(2);
			break;
		case 16:
			npcTalk.playBaTwiceFar();
			break;
		case 17:
			npcTalk.playBa(4);
			break;
		case 18:
			npcTalk.playBa(5);
			break;
		case 20:
			turnToNightFall();
			break;
		case 21:
			turnToNight();
			break;
		case 22:
			turnToDay();
			break;
		case 23:
			turnToDay();
			showRainbow();
			break;
		case 30:
			leftCloudChange();
			break;
		case 31:
			leftCloudRecover();
			break;
		case 32:
			midCloudChange();
			break;
		case 33:
			midCloudRecover();
			break;
		case 34:
			rightCloudChange();
			break;
		case 35:
			rightCloudRecover();
			break;
		case 36:
			showBirds();
			break;
		case 37:
			break;
		case 38:
			showSnow();
			break;
		case 39:
			hideSnow();
			break;
		case 40:
			setCloudSpeed(-0.35f);
			setFarCloudSpeed(-0.25f);
			setIslandSpeed(-0.022f);
			break;
		case 50:
			playHit();
			xiamu.playReadyNormal();
			hittedElapsedTime = 0;
			npcTalk.playBaTwice();
			break;
		case 51:
			playHit();
			xiamu.playReadyNormal();
			hittedElapsedTime = 0;
			mao.move(5,DIS_SUPER_FAR);
			break;
		case 52:
			playHit();
			xiamu.playReadyNormal();
			hittedElapsedTime = 0;
			mao.move(5,DIS_MID);
			break;
		case 53:
			playHit();
			xiamu.playReadyNormal();
			hittedElapsedTime = 0;
			mao.move(5,DIS_FAR);
			break;
		case 54:
			playHit();
			xiamu.playReadyNormal();
			hittedElapsedTime = 0;
			mao.move(2,DIS_NORMAL);
			break;
		case 60:
			playHighHit();
			xiamu.playReadyFar();
			hittedElapsedTime = 0;
			npcTalk.playBa(2);
			break;
		case 62:
			playHighHit();
			xiamu.playReadyFar();
			hittedElapsedTime = 0;
			npcTalk.playBa(5);
			break;
		case 63:
			playHighHit();
			xiamu.playReadyFar();
			hittedElapsedTime = 0;
			npcTalk.playBa(2);
			mao.move(2,DIS_NORMAL);
			break;
		case 70:
			mao.move(5,DIS_MID);
			npcTalk.playBaTwice();
			break;
		case 71:
			mao.move(5,DIS_MID);
			npcTalk.playBaTwiceFar();
			break;
		case 80:
			mao.move(5,DIS_FAR);
			npcTalk.playBaTwiceFar();
			break;
		case 81:
			mao.move(5,DIS_FAR);
			npcTalk.playBaTwiceFar();
			break;
		case 90:
			playHighHit();
			xiamu.playReadySuperFar();
			hittedElapsedTime = 0;
			npcTalk.playBa(5);
			break;
		case 91:
			playHighHit();
			xiamu.playReadySuperFar();
			hittedElapsedTime = 0;
			npcTalk.playBa(5);
			mao.move(5,DIS_MID);
			break;
		case 92:
			playHighHit();
			xiamu.playReadySuperFar();
			hittedElapsedTime = 0;
			npcTalk.playBa(5);
			break;
		}
		stepIndex ++;
	}
	
	/// <summary>
	/// Flashes the hit marker. The point scales from 3x to 1x after 0.28 s and fades after 0.48 s,
	/// and the frame fades after 0.28 s. Each tween's from, to and delay are set after Begin, so
	/// the preset start values take effect.
	/// </summary>
	void showHint()
	{
		hintPoint.alpha = 1.0f;
		hintPoint.gameObject.transform.localScale = new Vector3(0,0,1);
		
		TweenScale scale =  TweenScale.Begin(hintPoint.gameObject,0.1f,new Vector3(3,3,1));
		scale.from = new Vector3(3,3,1);
		scale.to = new Vector3(1,1,1);
		scale.delay = 0.4f - 0.12f;
		scale.PlayForward();
		
		TweenAlpha alpha =  TweenAlpha.Begin(hintPoint.gameObject,0.05f,1);        
        alpha.delay = 0.6f - 0.12f;
        alpha.from = 1;
		alpha.to = 0;
		alpha.PlayForward();
		
        hintFrame.alpha = 0;
		TweenAlpha alpha1 =  TweenAlpha.Begin(hintFrame.gameObject,0.15f,1);
        alpha1.delay = 0.4f - 0.12f;
        alpha1.from = 1;
		alpha1.to = 0;
		alpha1.PlayForward();
	}
	
	/// <summary>
	/// Same flash as showHint with later delays for high shots: 0.52 s for the scale and the frame,
	/// and 0.72 s for the point fade.
	/// </summary>
	void showHighHint()
	{
		hintPoint.alpha = 1.0f;
		hintPoint.gameObject.transform.localScale = new Vector3(0,0,1);
		
		TweenScale scale =  TweenScale.Begin(hintPoint.gameObject,0.1f,new Vector3(3,3,1));
		scale.from = new Vector3(3,3,1);
		scale.to = new Vector3(1,1,1);
		scale.delay = 0.8f-0.28f;
		scale.PlayForward();
		
		TweenAlpha alpha =  TweenAlpha.Begin(hintPoint.gameObject,0.05f,1);        
        alpha.delay = 1f-0.28f;
        alpha.from = 1;
		alpha.to = 0;
		alpha.PlayForward();
		
        hintFrame.alpha = 0;
		TweenAlpha alpha1 =  TweenAlpha.Begin(hintFrame.gameObject,0.15f,1);
        alpha1.delay = 0.8f-0.28f;
        alpha1.from = 1;
		alpha1.to = 0;
		alpha1.PlayForward();
	}
	
	void turnToNightFall()
	{
		skySea.goNightFall();
		farLeftCloud.setNight(0.5f);
		farLeftCloud2.setNight(0.5f);
		farRightCloud.setNight(0.5f);
		farRightCloud2.setNight(0.5f);
		midCloud.setNight(0.5f);
		midCloud2.setNight(0.5f);
		hunluanCloud.setNight(0.5f);
		islands.goNightFall();
		// Static flag shared with Badminton. turnToDay clears it, and turnToNight leaves it set.
		Badminton.isNight = true;
		
		xiamu.turnColor(0.2f);
		mao.turnColor(0.2f);
	}
	
	void turnToNight()
	{
		skySea.goNight();
		farLeftCloud.setNight(0);
		farLeftCloud2.setNight(0);
		farRightCloud.setNight(0);
		farRightCloud2.setNight(0);
		midCloud.setNight(0);
		midCloud2.setNight(0);
		hunluanCloud.setNight(0);
		islands.goNight();
		xiamu.turnColor(1);
		mao.turnColor(1);
	}
	
	void showRainbow()
	{
		rainbow.show();
	}
	
	void turnToDay()
	{
		skySea.goDay();
		farLeftCloud.setDay(1);
		farLeftCloud2.setDay(1);
		farRightCloud.setDay(1);
		farRightCloud2.setDay(1);
		midCloud.setDay(1);
		midCloud2.setDay(1);
		hunluanCloud.setDay(1);
		islands.goDay();
		Badminton.isNight = false;
	}
	
	void midCloudChange()
	{
		midCloud.rate = 2;
		midCloud2.rate = 2;
		hunluanCloud.move(0,25);
	}
	
	void midCloudRecover()
	{
		midCloud.rate = 1;
		midCloud2.rate = 1;
		hunluanCloud.move(-35,25);
	}
	
	void leftCloudChange()
	{
		midCloud.rate = 1;
		hunluanCloud.move(-3,25);
	}
	
	void leftCloudRecover()
	{
		hunluanCloud.move(20,25);
	}
	
	void rightCloudChange()
	{
		hunluanCloud.move(3,25);
	}
	
	void rightCloudRecover()
	{
		hunluanCloud.move(-20,25);
	}
	
	void showBirds()
	{
		birds.showBirds();
	}
	
	void showSnow()
	{
        snow.showSnow();
	}
	
	void hideSnow()
	{
		snow.hideSnow();
	}
	
	void setCloudSpeed(float value)
	{
		cloudMove.goFast(value);
	}
	
	/// <summary>
	/// Besides changing speed, this also lowers the spawn rate of the two nearer far-cloud emitters
	/// to 3.
	/// </summary>
	void setFarCloudSpeed(float value)
	{
		farCloudMove.goFast(value);
		farLeftCloud.rate = 3;
		farRightCloud.rate = 3;
	}
	void setIslandSpeed(float value)
	{
		islandMove.speed = value;
	}
	
	void sayNumber(int number)
	{
		mao.playTalk();
		npcTalk.sayNumber(number);
	}
	

	
	// In a single round each serve takes a shuttle; an empty stock pauses on the dialog.
	void takeShuttle()
	{
		if(GameController.getInstance().getBadmintonCount() <= 0)
			GameController.getInstance().showNotEnoughBadminton();
		else
			GameController.getInstance().reduceBadminton();
	}

	/// <summary>
	/// Starts a normal NPC shot. In crazy mode, each shot raises the time scale and the music pitch
	/// by 0.002, so 50 shots add 0.1. In single mode it shows the hint and takes a shuttle. Setting
	/// hitType to 1 and clearing hitted allows the next touch to be graded.
	/// </summary>
	void playHit()
	{
		if(mode == EGameMode.GAME_MODE_CRAZY)
		{
			Time.timeScale += 0.002f;
			mainTrack.pitch += 0.002f;
		}
		else
		{
			showHint();
			takeShuttle();
		}
		hitType = 1;
		hitTime = 0.0f;
		hitTime1 = elapsedTime;
		hitTime2 = 100;
		checkTurn = 1;
		
		hitted = false;
		mao.playHit();
		npcTalk.sayMiao();
		npcGenerator.generateBadminton(false,false);
		
		maoHit.Play();
		
	}
	
	/// <summary>
	/// Same as playHit for a high shot. It sets hitType to 2 and launches the NPC shuttle with its
	/// second flag true. Unlike playHit, it says no line.
	/// </summary>
	void playHighHit()
	{
		if(mode == EGameMode.GAME_MODE_CRAZY)
		{
			Time.timeScale += 0.002f;
			mainTrack.pitch += 0.002f;
		} 
		else
		{
			showHighHint();
			takeShuttle();
		}
		hitType = 2;
		hitTime = 0.0f;
		
		hitTime1 = elapsedTime;
		hitTime2 = 100;
		checkTurn = 2;
		
		hitted = false;
		mao.playHit();
		npcGenerator.generateBadminton(false,true);
		
		maoHit.Play();
		
	}
	
	bool touchEnabled = true;
	void enableTouch()
	{
		touchEnabled = true;
	}
	
	/// <summary>
	/// Looks only at the first touch in its Began phase. Any graded or ungraded touch then blocks
	/// input for 0.33 s until enableTouch runs. A touch outside both windows leaves hitted false,
	/// so a later touch after the pause can still count.
	/// </summary>
	void checkInput()
	{
		if(hitted)
			return;
		
		if(!touchEnabled)
			return;
		
		if(Input.touchCount > 0)
		{
			if(Input.GetTouch(0).phase == TouchPhase.Began)
			{

				Invoke("enableTouch", 0.33f);
				touchEnabled = false;
				
				float diffTime = hittedElapsedTime;
				

				
				Debug.Log("diff Time: " + diffTime);
				xiamu.playHit();
				xiamu.playHuipaiSound();
				
				if(hitType == 1)
				{
					// For example, hitInterval 1, hitIntervalRange 0.1 and hitIntervalRangeAfter
					// 0.15 accept 0.9 to 1.15 s as a good hit.
					if(diffTime >= hitInterval -hitIntervalRange && diffTime <= hitInterval+hitIntervalRangeAfter)
					{
						playerGenerator.generateBadminton(true,false);
						if(mode == EGameMode.GAME_MODE_SINGLE)
							GameController.getInstance().addNormalHit();
						else
							GameController.getInstance().addCrazyHit();
						playerHit.Play();
						mao.playReadyNormal();
						hitted = true;
					}
					else if(diffTime >= hitInterval-missIntervalRange && diffTime <= hitInterval+missIntervalRangeAfter)
					{
						playerGenerator.badHit();
						GameController.getInstance().addBadHit();
						mao.playReadyNormal();
						hitted = true;
					}
					else
					{
					}
				}
				else if(hitType == 2)
				{
					// High shots use hitIntervalRange and missIntervalRange on both sides of
					// highHitInterval, so the After ranges play no part here.
					if(diffTime <= highHitInterval + hitIntervalRange && diffTime >= highHitInterval - hitIntervalRange)
					{
						playerGenerator.generateBadminton(true,true);
						
						if(mode == EGameMode.GAME_MODE_SINGLE)
							GameController.getInstance().addHighHit();
						else
							GameController.getInstance().addCrazyHit();
						
						playerHit.Play();
						mao.playReadyFar();
						hitted = true;
					}
					else if(diffTime <= highHitInterval + missIntervalRange && diffTime >= highHitInterval - missIntervalRange)
					{
						playerGenerator.badHit();
						GameController.getInstance().addBadHit();
						mao.playReadyFar();
						hitted = true;
					}
					else
					{
					}
				}
			}
		}
	}
	
	public void gameOver()
	{
		// Crazy mode keeps its raised time scale and pitch here, and only single mode resets them
		// to 1.
		if(mode == EGameMode.GAME_MODE_SINGLE)
		{
			Time.timeScale = 1;
			mainTrack.pitch = 1;
		}
		npcGenerator.reset();
		playerGenerator.reset();
		badmintonUI.hideQuitButton();
		
		badmintonUI.hideHintButton();
		
		isPlaying = false;
		mainTrack.Stop();
		xiamu.move(-2,-1);
		mao.move(2,-1);
		xiamu.resetIdle();
        mao.resetIdle();
        

        // Rewinds the script so the next start begins at its first entry.
        stepIndex = 0;
		// Rate 50 is also the start value of the two far2 emitters, and it replaces the in-play
		// rates for all seven emitters.
		midCloud.rate = 50;
        midCloud2.rate = 50;
		hunluanCloud.rate = 50;
		farLeftCloud.rate = 50;
        farLeftCloud2.rate = 50;
		farRightCloud.rate = 50;
        farRightCloud2.rate = 50;
        rainbow.reset();
        
        scoreUI.gameObject.SetActive(true);
        scoreUI.show();

	}
	
	/// <summary>
	/// Ends the round indirectly. Update sees stepIndex at the end and calls gameOver on its next
	/// frame, but only while isPlaying is true.
	/// </summary>
	public void ForceGameOver()
	{
		stepIndex = actionType.Length;
	}
	
	
}
