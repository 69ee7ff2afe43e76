/*
 * Toggles the stored hint flag between 1 and 0 on click, swaps the button sprite and shows or
 * hides the hint frame and point to match. BadmintonCountUI also calls SetHintsActive to keep
 * these visuals in step with the flag.
 */
using UnityEngine;

public class HintButton : MonoBehaviour {

	public GameObject hintFrame;
	public GameObject hintPoint;

	public UISprite sprite;
	public UIButton button;

	public void OnClick()
	{
		if(GameController.getInstance().getHintOn() == 1)
		{
			// Setting normalSprite as well keeps the new image after the button returns from its
			// hover or pressed state.
			sprite.spriteName = "btn-hint-off";
			button.normalSprite = "btn-hint-off";
			
			GameController.getInstance().setHintOn(0);
			SetHintsActive(false);
		}
		else
		{
			sprite.spriteName = "btn-hint-on";
			button.normalSprite = "btn-hint-on";
			
			GameController.getInstance().setHintOn(1);
			SetHintsActive(true);
		}
	}

	public void SetHintsActive(bool value)
	{
		hintFrame.SetActive (value);
		hintPoint.SetActive (value);
	}
}
