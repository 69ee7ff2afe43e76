using UnityEngine;

public class Move : MonoBehaviour {
	
	public float speed;
	public float speedX;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// The offsets are added per frame, not per second, so the real speed depends on the frame
		// rate.
		transform.position = new Vector3(transform.position.x + speedX, transform.position.y, transform.position.z + speed);
	}


	/// <summary>
	/// Eases only the z speed to value over 2 s.
	/// </summary>
	public void goFast(float value){
		iTween.ValueTo(gameObject, iTween.Hash("from", speed, "to", value, "time", 2f, "onupdate", "updateSpeed"));

	}

	public void updateSpeed(float value){
		speed = value;
	}
}
