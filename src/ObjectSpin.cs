/*
 * Spins its object from an unrotated pose; the fields are degrees per second, scaled by frame
 * time.
 */
using UnityEngine;

[System.Serializable]
public class ObjectSpin : MonoBehaviour 
{
	public float DegreesX;
	public float DegreesY;
	public float DegreesZ;

	public void Start () 
	{
		transform.localRotation = Quaternion.identity;
	}
	
	public void Update () 
	{
		transform.Rotate(
			DegreesX * Time.deltaTime,
			DegreesY * Time.deltaTime,
			DegreesZ * Time.deltaTime );
	}
}
