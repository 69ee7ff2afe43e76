using UnityEngine;

/// <summary>
/// The cat who serves.
/// </summary>
public class Mao : Character {

	public void playTalk() {
		anim.Play("talk");
	}
}
