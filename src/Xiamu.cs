/*
 * Adds to Character a call that plays the ready-superfar state and one that plays huipaiSound.
 */
using UnityEngine;

/// <summary>
/// The player.
/// </summary>
public class Xiamu : Character {

	public AudioSource huipaiSound;

	public void playReadySuperFar() {
		anim.Play("ready-superfar");
	}

	public void playHuipaiSound() {
		huipaiSound.Play();
	}
}
