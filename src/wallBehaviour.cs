/*
 * Defines a component whose Start and Update are empty, so it adds no behaviour of its own.
 */
using UnityEngine;

public class wallBehaviour : MonoBehaviour {
	
	void Start () {

	}
	
	void Update () {

	}
}
