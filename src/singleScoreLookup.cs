/*
 * Counts a numeric UILabel toward myTargetPoint. The first frame the text differs, it records the
 * start value and time. Later frames write the value lerped over changeDuration real seconds,
 * capped at the target, and at the end it snaps to the exact target text.
 */
using UnityEngine;

public class singleScoreLookup : MonoBehaviour {

	public UILabel myLabel;
	public float myTargetPoint = 0;
	public bool isEnabled = true;
	private bool changed = false;

	private float startChanged;
	private int startAmount;
	public float changeDuration = .5f;

	void Start () {
	}
	
	void Update () {
		if(isEnabled){
		if(myLabel.text != myTargetPoint.ToString()){
			if(!changed){
				changed = true;
				startChanged = myTimeScript.myRealTime;
				// The label must hold integer text here, or int.Parse throws.
				startAmount = int.Parse(myLabel.text);
			}else{
				// From 10 toward 20 with a changeDuration of .5, the label shows 15 after .25
				// seconds.
				myLabel.text = Mathf.Min(Mathf.RoundToInt(Mathf.Lerp((float)startAmount,myTargetPoint,
			                                                       (myTimeScript.myRealTime - startChanged)/changeDuration)),
				                                         myTargetPoint).ToString();
			}
		}else{
			if(changed){
				myLabel.text = myTargetPoint.ToString();
				changed = false;
			}
		}
	}
	}

	void setTargetPoints(float newVal){
		myTargetPoint = newVal;
	}

	void setPoints(float newVal){
		myTargetPoint = newVal;
		myLabel.text = newVal.ToString();
	}

	void setEnabled(bool newVal){
		isEnabled = newVal;
	}
}
