using UnityEngine;

/// <summary>
/// A cloud of ResourceMgr's pools: it drifts past the camera and goes back to its own pool.
/// </summary>
public class Cloud : MonoBehaviour {

	public bool isBigCloud;
	public Uni2DSprite sprite;
	public float speed;

	void Update () {
		transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + speed * Time.deltaTime);
		if(transform.position.z < 0) {
			gameObject.SetActive(false);
			if(isBigCloud) {
				ResourceMgr.getInstance().setBigCloudFree(gameObject);
			}
			else {
				ResourceMgr.getInstance().setNormalCloudFree(gameObject);
			}
		}
	}
}
