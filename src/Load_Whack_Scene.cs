/*
 * Loads the scene at build index 1 when this object is tapped, using the same press, release,
 * 30-pixel and raycast test.
 */
using UnityEngine;

public class Load_Whack_Scene : MonoBehaviour {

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
				// Only the press and release points are compared, so a drag that wanders off and
				// returns near its start still counts.
				if(Vector2.Distance(startMousePos,(Vector2)Input.mousePosition)<=30){ //Toleranz, da in swipe übergang
				Ray ray =  GUI_CAM.ScreenPointToRay (Input.mousePosition);
				RaycastHit hit = new RaycastHit();
				if(Physics.Raycast(ray, out hit,100)){
					if(hit.transform.gameObject == gameObject){
						Application.LoadLevel(1);
					}
				}
				}
			}
		}
	}
}
