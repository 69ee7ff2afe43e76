using UnityEngine;

/// <summary>
/// The cat's voice: the count-in numbers and the calls of a rally.
/// </summary>
public class Talk : MonoBehaviour {

	public AudioSource[] numbers;
	public AudioSource[] ba;
	public AudioSource baTwice;
	public AudioSource baTwiceFar;
	public AudioSource miao;

	public void sayNumber(int number) {
		numbers[number - 1].Play();
	}

	public void playBa(int index) {
		ba[index - 1].Play();
	}

	public void playBaTwice() {
		baTwice.Play();
	}

	public void playBaTwiceFar() {
		baTwiceFar.Play();
	}

	public void sayMiao() {
		miao.Play();
	}
}
