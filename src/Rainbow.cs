/*
 * Keeps a rainbow hidden until show enables its mesh, starts it drifting along z and brightens its
 * tint from 0.5 to 1 over 8 seconds.
 */
using UnityEngine;

public class Rainbow : MonoBehaviour {

	public Uni2DSprite sprite;

	public MeshRenderer mesh;

	public Move move;

	// Use this for initialization
	void Start () {
		night = 0.5f;
	}
	
	public void reset(){
		mesh.enabled = false;
		move.speed = 0;
		night = 0.5f;
	}

	public void show(){
		mesh.enabled = true;
		move.speed = -0.02f;
		iTween.ValueTo(gameObject, iTween.Hash("from", night, "to", 1f, "time", 8f, "onupdate", "updateColor"));
	}
	
	public void updateColor(float value){
		// Scales all three channels equally with alpha held at 1, so 0.5 gives half brightness
		// grey.
		sprite.VertexColor = new Color(1 * value, 1 * value, 1 * value, 1);
	}
	
	private float night;
}
