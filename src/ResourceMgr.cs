/*
 * Pools inactive cloud GameObjects so callers reuse them instead of instantiating them while the
 * game runs. The lazily created singleton loads ten prefabs and fills a big pool and a normal
 * pool. Each get method moves a cloud from a free queue to a used list, and the matching free
 * method moves it back. setFPS throttles handing out clouds when the frame rate drops.
 */
using UnityEngine;
using System.Collections;

public class ResourceMgr {

	private UnityEngine.Object[] cloudPrefabs = new UnityEngine.Object[10];

	private Queue freeBigClouds;
	private ArrayList usedBigClouds;

	private Queue freeNormalClouds;
	private ArrayList usedNormalClouds;

	private float fps=60f;

	private ResourceMgr() {
		this.freeBigClouds = new Queue (200);
		this.usedBigClouds = new ArrayList ();

		this.freeNormalClouds = new Queue (500);
		this.usedNormalClouds = new ArrayList ();

		for (var i = 0; i < 10; i ++) {
			this.cloudPrefabs[i] = Resources.Load("Cloud/cloud-" + (i + 1));
		}

		//init big cloud
		for (var i = 0; i < 200; i ++) {
			// The integer Random.Range excludes its maximum, so big clouds use only prefabs 3 to
			// 6, which are cloud-4 to cloud-7.
			GameObject cloud = (GameObject)Object.Instantiate(this.cloudPrefabs[Random.Range(3,7)]);
			cloud.GetComponent<Cloud>().isBigCloud = true;
			cloud.SetActive(false);
			
			freeBigClouds.Enqueue(cloud);

		}

		//init normal cloud
		for (var i = 0; i < 400; i ++) {

			GameObject cloud = (GameObject)Object.Instantiate(this.cloudPrefabs[Random.Range(0,10)]);
			cloud.SetActive(false);
			
			freeNormalClouds.Enqueue(cloud);
		}
	}

	

	
	private static ResourceMgr instance = null;
	public static ResourceMgr getInstance() {
		
		if (ResourceMgr.instance == null) {
			ResourceMgr.instance = new ResourceMgr();
		}
		return ResourceMgr.instance;
	}
	

	public GameObject getBigCloud() {
		// At 45 fps or less, rolls of 5 to 99 return null, so only about 5 in 100 requests get a
		// cloud.
		if (fps <= 45f && Random.Range (0, 100) >= 5) {
			return null;
		}
		if (freeBigClouds.Count > 0) {
			GameObject cloud = (GameObject)freeBigClouds.Dequeue();
			usedBigClouds.Add(cloud);
			return cloud;
		}
		else {
			Debug.Log ("big cloud not enough");
			return null;
		}
	}

	public void setBigCloudFree(GameObject obj) {
		usedBigClouds.Remove (obj);
		freeBigClouds.Enqueue (obj);
	}


	public GameObject getNormalCloud() {
		// Uses the same throttle, with about a 10 in 100 chance of getting a cloud.
		if (fps <= 45f && Random.Range (0, 100) >= 10) {
			return null;
		}
		if (freeNormalClouds.Count > 0) {
			GameObject cloud = (GameObject)freeNormalClouds.Dequeue();
			usedNormalClouds.Add(cloud);
			return cloud;
		}
		else {
			Debug.Log ("normal cloud not enough");
			return null;
		}
	}

	public void setNormalCloudFree(GameObject obj) {
		usedNormalClouds.Remove (obj);
		freeNormalClouds.Enqueue (obj);
	}



	public void setFPS(float fps) {
		this.fps = fps;
	}

}
