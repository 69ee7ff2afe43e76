/*
 * Animates a four-digit score label from one value to another, playing the sound on each update.
 */
using UnityEngine;

public class UpdateScore : MonoBehaviour {

	private UILabel label;
	private AudioSource scoreEffect;

	// Use this for initialization
	void Start () {
		label = gameObject.GetComponent<UILabel>();
		scoreEffect = gameObject.GetComponent<AudioSource>();
	}

	public void updateScore(int from, int to, float duration) {
		// Equal values skip the tween and set the label once; the label check covers calls made
		// before Start has cached it.
		if (from == to) {
			if (label) {
				label.text = string.Format("{0:0000}",to);
				scoreEffect.Play();
			}
			return;
		}
		// iTween sends setScore on each update with the interpolated value, which is truncated to
		// int.
		iTween.ValueTo(gameObject, iTween.Hash("from", from, "to", to, "time", duration, "onupdate", "setScore"));
	}

	public void setScore(float value) {
		label.text = string.Format("{0:0000}", (int)value);
		scoreEffect.Play();
	}

}
