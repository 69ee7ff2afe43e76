/*
 * Main menu root whose otakuBtn follows the menu's visibility; Awake destroys the button when
 * GameController has the store turned off, and nulls the field so show and hide skip it.
 */
using UnityEngine;

public class UIMgr : MonoBehaviour {

	public GameObject otakuBtn;

	void Awake() {
		if (otakuBtn && !GameController.getInstance().getOtakuStore()) {
			Destroy(otakuBtn);
			otakuBtn = null;
		}
	}

	// Use this for initialization
	void Start () {
		
	}

	public void show() {
		if (otakuBtn) {
			otakuBtn.SetActive(true);
		}
		gameObject.SetActive(true);
	}

	public void hide() {
		if (otakuBtn) {
			otakuBtn.SetActive(false);
		}
		gameObject.SetActive(false);
	}
}
