/*
 * If a player name is already saved, logs it, shows the root UI and destroys this name-entry
 * background; otherwise it stays.
 */
using UnityEngine;

public class NameInputBg : MonoBehaviour {

	public GameObject rootUI;
	// Use this for initialization
	void Start () {
		string name = PlayerPrefs.GetString("playerName", string.Empty);
		if(name == string.Empty){

		}
		else{
		Debug.Log("player name:" + name);
		rootUI.SetActive(true);
		Destroy(gameObject);
		}
	}
	



}
