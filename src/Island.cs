/*
 * Tints one background island between day, nightfall and night using iTween value tweens. Plain
 * islands tween their RGB channels, while light islands start transparent and fade their alpha in
 * at night and out by day. The mesh renderer is switched on once the island passes below z 30.
 */
using UnityEngine;

public class Island : MonoBehaviour {
	
	public Uni2DSprite sprite;

	public MeshRenderer meshRender;

	public bool isLight;
	
	bool shown;

	// Use this for initialization
	void Start () {

		shown = false;

		if(isLight){
			// Light variants begin fully transparent so that they appear only when goNight fades
			// them in.
			sprite.VertexColor = new Color(sprite.VertexColor.r, sprite.VertexColor.g, sprite.VertexColor.b, 0);
		}
	}

	void FixedUpdate(){
		// shown is set only to false in Start, so the renderer is enabled on every tick while z is
		// below 30.
		if(transform.position.z < 30 && !shown){
			//show
			meshRender.enabled = true;
		}
	}

	public void goNightFall(){
		if(!isLight){
			// Tween targets use a 0–255 scale, and each callback divides the value by 255 before
			// writing it. Nightfall moves to 201/146/146 over 6 s, which is about 0.79/0.57/0.57.
			iTween.ValueTo(gameObject, iTween.Hash("from", (float)sprite.VertexColor.r, "to", 201f, "time", 6f, "onupdate", "tweenRed"));
			
			iTween.ValueTo(gameObject, iTween.Hash("from", (float)sprite.VertexColor.g, "to", 146f, "time", 6f, "onupdate", "tweenGreen"));
			
			iTween.ValueTo(gameObject, iTween.Hash("from", (float)sprite.VertexColor.b, "to", 146f, "time", 6f, "onupdate", "tweenBlue"));
		}
	}

	public void goNight(){
		if(!isLight){
			// Night darkens plain islands to 20 (about 0.08) over 3 s; light islands fade alpha up
			// to 255.
			iTween.ValueTo(gameObject, iTween.Hash("from", (float)sprite.VertexColor.r, "to", 20f, "time", 3f, "onupdate", "tweenRed"));
			
			iTween.ValueTo(gameObject, iTween.Hash("from", (float)sprite.VertexColor.g, "to", 20f, "time", 3f, "onupdate", "tweenGreen"));
			
			iTween.ValueTo(gameObject, iTween.Hash("from", (float)sprite.VertexColor.b, "to", 20f, "time", 3f, "onupdate", "tweenBlue"));
		}
		else{
			iTween.ValueTo(gameObject, iTween.Hash("from", (float)sprite.VertexColor.a, "to", 255f, "time", 3f, "onupdate", "tweenAlpha"));
		}
	}
	
	public void goDay(){
		if(!isLight){
			// Day restores full 255 over 8 s; light islands fade out to alpha 0 over 6 s.
			iTween.ValueTo(gameObject, iTween.Hash("from", (float)sprite.VertexColor.r, "to", 255f, "time", 8f, "onupdate", "tweenRed"));
			
			iTween.ValueTo(gameObject, iTween.Hash("from", (float)sprite.VertexColor.g, "to", 255f, "time", 8f, "onupdate", "tweenGreen"));
			
			iTween.ValueTo(gameObject, iTween.Hash("from", (float)sprite.VertexColor.b, "to", 255f, "time", 8f, "onupdate", "tweenBlue"));
		}
		else{
			iTween.ValueTo(gameObject, iTween.Hash("from", (float)sprite.VertexColor.a, "to", 0f, "time", 6f, "onupdate", "tweenAlpha"));
		}
	}
	
	/// <summary>
	/// iTween calls these by the name given in "onupdate" on this GameObject, so renaming one
	/// silently stops its tween.
	/// </summary>
	void tweenRed(float value){
		sprite.VertexColor = new Color(value / 255.0f, sprite.VertexColor.g / 255.0f, sprite.VertexColor.b / 255.0f, sprite.VertexColor.a / 255.0f);
	}
	
	void tweenGreen(float value){
		sprite.VertexColor = new Color(sprite.VertexColor.r / 255.0f, value / 255.0f, sprite.VertexColor.b / 255.0f, sprite.VertexColor.a / 255.0f);
	}
	
	void tweenBlue(float value){
		sprite.VertexColor = new Color(sprite.VertexColor.r / 255.0f, sprite.VertexColor.g / 255.0f, value / 255.0f, sprite.VertexColor.a / 255.0f);
	}

	private void tweenAlpha(float value){
		sprite.VertexColor = new Color(sprite.VertexColor.r / 255.0f, sprite.VertexColor.g / 255.0f, sprite.VertexColor.b / 255.0f, value / 255.0f);
	}
}
