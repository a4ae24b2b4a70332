/*
 * Loads the scene at build index 0 when this object is tapped, using the same press, release,
 * 30-pixel and raycast test.
 */
using UnityEngine;

public class Load_Mainmenu_Scene : MonoBehaviour {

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
				if(Vector2.Distance(startMousePos,(Vector2)Input.mousePosition)<=30){ //Toleranz, da in swipe übergang
				Ray ray =  GUI_CAM.ScreenPointToRay (Input.mousePosition);
				RaycastHit hit = new RaycastHit();
				if(Physics.Raycast(ray, out hit,100)){
					// Raycast returns the nearest hit, so another collider in front of this object
					// within 100 units blocks the tap.
					if(hit.transform.gameObject == gameObject){
						Application.LoadLevel(0);
					}
				}
				}
			}
		}
	}
}
