/*
 * Loads the scene at build index 2 when this object is tapped: a press and release within 30
 * pixels whose release point, cast as a ray from GUI_CAM up to 100 units, hits this object.
 */
using UnityEngine;

public class Load_Clock_Scene : MonoBehaviour {

	private bool mouseDown = false;
	private Vector2 startMousePos;

	public Camera GUI_CAM;
	public GameObject myInterface;
	public string myAction = string.Empty;
	
	void Start () {
	
	}
	
	void Update () {
		if(Input.GetMouseButton(0)){
			// Only the first frame of a held press records the start point.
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
					if(hit.transform.gameObject == gameObject){
						Application.LoadLevel(2);
					}
				}
				}
			}
		}
	}
}
