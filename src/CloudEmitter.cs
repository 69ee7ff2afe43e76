using UnityEngine;

/// <summary>
/// Sends a cloud from the pools every `rate` seconds, placed within `range` of the emitter and
/// coloured for the time of day.
/// </summary>
public class CloudEmitter : MonoBehaviour {

	public float rate;
	public bool bigCloud;
	public float range = 10;
	public float speed = -5;

	float night = 1;
	float elapsed;

	void Update () {
		elapsed += Time.deltaTime;
		if(elapsed < rate) {
			return;
		}
		elapsed = 0;
		GameObject cloud = bigCloud ? ResourceMgr.getInstance().getBigCloud() : ResourceMgr.getInstance().getNormalCloud();
		if(cloud == null) {
			return;
		}
		cloud.transform.position = new Vector3(transform.position.x + Random.Range(-range, range), transform.position.y, transform.position.z);
		Cloud c = cloud.GetComponent<Cloud>();
		c.speed = speed;
		c.sprite.VertexColor = new Color(night, night, night, 1);
		cloud.SetActive(true);
	}

	public void setNight(float value) {
		night = value;
	}

	public void setDay(float value) {
		night = value;
	}

	/// <summary>
	/// Glides the emitter to x and z over two seconds.
	/// </summary>
	public void move(float x, float z) {
		iTween.ValueTo(gameObject, iTween.Hash("from", transform.position.x, "to", x, "time", 2f, "onupdate", "moveX"));
		iTween.ValueTo(gameObject, iTween.Hash("from", transform.position.z, "to", z, "time", 2f, "onupdate", "moveZ"));
	}

	void moveX(float value) {
		transform.position = new Vector3(value, transform.position.y, transform.position.z);
	}

	void moveZ(float value) {
		transform.position = new Vector3(transform.position.x, transform.position.y, value);
	}
}
