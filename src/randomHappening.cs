/*
 * Every updateRate seconds of myTimeScript.myRealTime, spawns every prefab in instantiateGO at
 * this object's position with a chance of probability.
 */
using UnityEngine;

public class randomHappening : MonoBehaviour {

	public float probability = .05f;
	public float updateRate = 1.0f;
	public GameObject[] instantiateGO;
	/// <summary>
	/// Starts at 0, so the first test runs as soon as real time is positive.
	/// </summary>
	private float nextTest = 0;

	void Start () {
	
	}
	
	void Update () {
		if(myTimeScript.myRealTime>nextTest){
			testnow();
		}
	}

	void testnow(){
		nextTest = myTimeScript.myRealTime + updateRate;
		// Probability .05 passes on 0..4, five values out of 100.
		if(Random.Range(0,100)<(100)*probability){
			foreach(GameObject child in instantiateGO){
				Instantiate(child,transform.position,child.transform.rotation);
			}
		}
	}
}
