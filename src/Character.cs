using UnityEngine;

/// <summary>
/// What the player and the cat share: walking to a spot on the court, the animator states of a
/// rally and the brightness the scenery gives them.
/// </summary>
public abstract class Character : MonoBehaviour {

	public Animator anim;
	public Uni2DSprite sprite;
	public float walkSpeed = 20;

	Vector3 target;
	bool walking;

	void Update () {
		if(walking) {
			transform.position = Vector3.MoveTowards(transform.position, target, walkSpeed * Time.deltaTime);
			walking = Vector3.Distance(transform.position, target) > 0;
		}
	}

	public void move(float x, float z) {
		target = new Vector3(x, transform.position.y, z);
		walking = true;
	}

	/// <summary>
	/// 1 is full colour, lower values darken the sprite.
	/// </summary>
	public void turnColor(float value) {
		sprite.VertexColor = new Color(value, value, value, 1);
	}

	public void playIdle() {
		anim.Play("idle");
	}

	public void resetIdle() {
		playIdle();
	}

	public void playHit() {
		anim.Play("hit");
	}

	public void playReadyNormal() {
		anim.Play("ready");
	}

	public void playReadyFar() {
		anim.Play("ready-far");
	}
}
