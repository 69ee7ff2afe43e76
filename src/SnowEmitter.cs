/*
 * Switches the flakes object on and off to show or hide the snow.
 */
using UnityEngine;

public class SnowEmitter : MonoBehaviour {

	public GameObject flakes;

	public void showSnow() {
		flakes.SetActive(true);
	}

	public void hideSnow() {
		flakes.SetActive(false);
	}
}
