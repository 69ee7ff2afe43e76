/*
 * Shows the label on click and hides it three seconds later.
 */
using UnityEngine;

public class RecoverHintButton : MonoBehaviour {

	public UILabel label;

	public void OnClick() {
		label.alpha = 1;
		Invoke("hideLabel", 3);
	}

	public void hideLabel() {
		label.alpha = 0;
	}
}
