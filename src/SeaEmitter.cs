/*
 * Repeatedly spawns island prefabs at a random x between xStart and xEnd, at y -10 and the
 * emitter's z. Each spawn schedules the next one after a random delay between interval and
 * interval + 5 seconds.
 */
using UnityEngine;

public class SeaEmitter : MonoBehaviour {
	
	public float xStart;
	
	public float xEnd;
	
	public float interval;
	
	public Object[] island;
	
	// Use this for initialization
	void Start () {
		night = 1;
		Invoke("generateIsland",interval);
	}
	
	void generateIsland(){
		// The integer overload of Random.Range excludes its maximum, so only elements 0 and 1 are
		// chosen and the array needs at least two.
		Object island = this.island[Random.Range(0,2)];
		
		currentObject = (GameObject)Instantiate(island,new Vector3(Random.Range(xStart, xEnd),-10, transform.position.z), Quaternion.identity);

		Invoke("generateIsland",Random.Range(interval,interval + 5));
		
	}
	
	public void setNight(float value){
		night = value;
		
		if(currentObject){
		}
	}
	
	public void setDay(float value){
		night = value;
		if(currentObject){
		}
	}
	
	float night = 1;
	private GameObject currentObject;
	
}
