/*
 * Forwards nightfall, night and day transitions to every assigned island and hides their meshes on
 * reset. The truthiness check skips empty or destroyed entries.
 */
using UnityEngine;

public class Islands : MonoBehaviour {
	
	public Island[] islands;
	// Use this for initialization
	void Start () {

	}
	
	public void goNightFall () {
		for(int i = 0; i < islands.Length; i ++){
			if(islands[i]){
				islands[i].goNightFall();
			}
		}
	}

	public void goNight(){
		for(int i = 0; i < islands.Length; i ++){
			if(islands[i]){
				islands[i].goNight();
			}
		}
	}

	public void goDay(){
		for(int i = 0; i < islands.Length; i ++){
			if(islands[i]){
				islands[i].goDay();
			}
		}
	}

	public void reset(){
		for(int i = 0; i < islands.Length; i ++){
			if(islands[i]){
			islands[i].meshRender.enabled = false;
			}
		}
	}
}
