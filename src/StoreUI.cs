/*
 * Shows the in-game store with covers over owned items, and hands control back to the root UI when
 * GameController's cracked flag is set.
 */
using UnityEngine;

public class StoreUI : MonoBehaviour {

	public UIMgr rootUI;
	public UIScrollView scrollView;
	public GameObject otakuButton;
	// Use this for initialization
	void Start () {
	
	}
	
	public void show() {
		gameObject.SetActive(true);
		// Each show shifts the scroll view 300 units left from wherever it currently is.
		scrollView.MoveRelative(new Vector3(-300, 0, 0));

		if (GameController.getInstance().isHint()) {
			GameObject.Find("HintCover").GetComponent<UnlimitedCover>().showHint();
		}

		if (GameController.getInstance().isGlow()) {
			GameObject.Find("GlowBadmintonCover").GetComponent<UnlimitedCover>().showGlow();
		}

		if (GameController.getInstance().isUnlimited()) {
			GameObject.Find("UnlimitedCover").GetComponent<UnlimitedCover>().show();
		}
	}

	public void hide() {
		gameObject.SetActive(false);
		if (otakuButton) {
			otakuButton.SetActive(true);
		}
	}

	void FixedUpdate() {
		// Checked every physics step while the store is active; hide deactivates the object, which
		// stops further checks.
		if (GameController.getInstance().cracked) {
			PlatformMgr.getInstance().ShowBigAD();
			rootUI.show();
			hide();
			return;
		}
	}
}
