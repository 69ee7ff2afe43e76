using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sends shuttles from one side of the court: the player's go towards the cat (+x), the cat's
/// the other way.
/// </summary>
public class BadmintonGenetor : MonoBehaviour {

	public Object badminton;
	public float distance = 4;

	List<GameObject> shuttles = new List<GameObject>();

	public void generateBadminton(bool isPlayer, bool isHigh) {
		launch().fly(isPlayer ? distance : -distance, isHigh);
	}

	/// <summary>
	/// A bad return: the player's shuttle drops at their feet.
	/// </summary>
	public void badHit() {
		launch().fall();
	}

	public void reset() {
		foreach(GameObject shuttle in shuttles) {
			if(shuttle) {
				Destroy(shuttle);
			}
		}
		shuttles.Clear();
	}

	Badminton launch() {
		shuttles.RemoveAll(shuttle => !shuttle);
		GameObject go = (GameObject)Instantiate(badminton, transform.position, Quaternion.identity);
		shuttles.Add(go);
		return go.GetComponent<Badminton>();
	}
}
