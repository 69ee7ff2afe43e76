/*
 * Flies a flock of birds past the camera. showBirds puts the flock at a fixed start point, sets
 * the speeds that Move applies, and starts each Animator in turn half a second apart. FixedUpdate
 * speeds the flock up once the main camera comes within 20 units, then disables it 2 seconds
 * later. reset restores the start position, stopped speeds and disabled animators so the flock can
 * be shown again.
 */
using UnityEngine;

public class Birds : MonoBehaviour {

	public Move move;

	public Animator[] anim;

	
	// Use this for initialization
	void Start () {
		mainCamera = Camera.main;

		for(int i = 0; i < anim.Length; i ++){
			anim[i].enabled = false;
		}
	}

	public void showBirds(){
		gameObject.transform.position = new Vector3(56,14, 58.6f);
		move.speed = -0.033f;
		move.speedX = -0.035f;

		playBirdAnimation();
	}

	public void playBirdAnimation(){

		// index is shared between calls and starts at 0. Each call starts the next Animator and
		// schedules itself again until all have been started; for example, 3 animators start at 0,
		// 0.5 and 1 seconds.
		anim[index].enabled = true;
		anim[index].Play("bird");

		index ++;

		if(index < anim.Length){
			Invoke("playBirdAnimation",0.5f);
		}
	}

	void FixedUpdate(){
		// speeded stays true after the first trigger until reset, so the speed-up and the delayed
		// disable are scheduled only once per showing.
		if(speeded){
			return;
		}

		if(Vector3.Distance(mainCamera.transform.position, gameObject.transform.position) < 20){
			move.speed = -0.1f;
			move.speedX = -0.1f;
			speeded = true;
			Invoke("disableSelf",2);
		}
	}
	
	public void disableSelf(){
		index = 0;
		move.speed = 0;
		move.speedX = 0;
		gameObject.transform.position = new Vector3(56,14, 58.6f);
		gameObject.SetActive(false);
	}

	public void reset(){
		index = 0;
		speeded = false;
		move.speed = 0;
		move.speedX = 0;
		gameObject.transform.position = new Vector3(56,14, 58.6f);
		gameObject.SetActive(true);

		for(int i = 0; i < anim.Length; i ++){
			anim[i].enabled = false;
		}
	}

	private Camera mainCamera;

	Vector3 orginPos;

	int index = 0;

	bool speeded;
}
