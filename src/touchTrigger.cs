/*
 * When myTriggerObject enters this trigger, sends myCommand with myAttribute to myInterface; a
 * missing receiver raises no error.
 */
using UnityEngine;

public class touchTrigger : MonoBehaviour {
	
	public GameObject myTriggerObject;
	public GameObject myInterface;
	public string myCommand;
	public string myAttribute;
	
	void Start () {
		
	}
	
	void Update () {
		
	}
	
	void OnTriggerEnter(Collider col){
		if(col.gameObject == myTriggerObject){
			myInterface.SendMessage(myCommand,myAttribute,SendMessageOptions.DontRequireReceiver);
		}
	}
}
