using UnityEngine;

/// <summary>
/// One shuttle in flight. At night it glows when the glow item is owned.
/// </summary>
public class Badminton : MonoBehaviour {

	public static bool isNight = false;

	public GameObject glow;

	Vector3 velocity;
	float life;

	void Start () {
		glow.SetActive(isNight && GameController.getInstance().isGlow());
	}

	/// <summary>
	/// Flies `distance` along x in the time of the track's hit windows (0.4 s, high 0.8 s),
	/// landing at the height it left.
	/// </summary>
	public void fly(float distance, bool isHigh) {
		life = isHigh ? 0.8f : 0.4f;
		velocity = new Vector3(distance / life, -Physics.gravity.y * life / 2, 0);
	}

	public void fall() {
		life = 0.5f;
		velocity = new Vector3(0, 0, 0);
	}

	void Update () {
		transform.position = transform.position + velocity * Time.deltaTime;
		velocity = velocity + Physics.gravity * Time.deltaTime;
		life -= Time.deltaTime;
		if(life <= 0) {
			Destroy(gameObject);
		}
	}
}
