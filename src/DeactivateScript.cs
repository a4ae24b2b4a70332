/*
 * Hides myInterface when this object is tapped: a press and release of the primary button whose
 * release point, cast from GUI_CAM, hits this object.
 */
using UnityEngine;

public class DeactivateScript : MonoBehaviour {

	private bool mouseDown = false;
	private Vector2 startMousePos;

	public Camera GUI_CAM;
	
	public GameObject myInterface;
	public string myAction = string.Empty;
	
	void Start () {
	
	}
	
	void Update () {
		if(Input.GetMouseButton(0)){
			if(!mouseDown){
				mouseDown = true;
				startMousePos = Input.mousePosition;
			}
		}else{
			if(mouseDown){
				mouseDown = false;
				// A drag from (100,100) to (120,120) is about 28 pixels and still counts as a tap.
				if(Vector2.Distance(startMousePos,(Vector2)Input.mousePosition)<=30){ //Toleranz, da in swipe übergang
				Ray ray =  GUI_CAM.ScreenPointToRay (Input.mousePosition);
				RaycastHit hit = new RaycastHit();
				
				if(Physics.Raycast(ray, out hit,100)){
					if(hit.transform.gameObject == gameObject){
			if(myInterface){
			myInterface.SetActive(false);
			}
					}
				}
				}
			}
		}
	}
}
