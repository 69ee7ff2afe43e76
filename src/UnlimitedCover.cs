/*
 * Covers one store item once it is owned. Each show method checks its own GameController flag,
 * then enables the cover sprite and this object's collider, disables targetCollider so touches
 * reach the cover instead, and hides the parent's sprite. StoreUI calls show, showHint and
 * showGlow on differently named objects; when the flag is false nothing changes.
 */
using UnityEngine;

public class UnlimitedCover : MonoBehaviour {
	
	public UISprite sprite;
	public BoxCollider targetCollider;
	
	// Use this for initialization
	void Start () {
		
	}

	public void show() {
		if (GameController.getInstance().isUnlimited()) {
			sprite.enabled = true;
			gameObject.GetComponent<BoxCollider>().enabled =true;
			targetCollider.enabled = false;
			gameObject.transform.parent.gameObject.GetComponent<UISprite>().enabled = false;
		}
	}

	public void showHint() {
		if (GameController.getInstance().isHint()) {
			sprite.enabled = true;
			gameObject.GetComponent<BoxCollider>().enabled =true;
			targetCollider.enabled = false;
			gameObject.transform.parent.gameObject.GetComponent<UISprite>().enabled = false;
		}
	}

	public void showGlow() {
		if (GameController.getInstance().isGlow()) {
			sprite.enabled = true;
			gameObject.GetComponent<BoxCollider>().enabled =true;
			targetCollider.enabled = false;
			gameObject.transform.parent.gameObject.GetComponent<UISprite>().enabled = false;
		}
	}

}
