/*
 * Each frame, sums the integer text of myLabels into myLabel; after setDefaultValue, the default
 * stays shown until the sum exceeds it.
 */
using UnityEngine;

public class sumScoreLookup : MonoBehaviour {

	public UILabel myLabel;
	public UILabel[] myLabels;

	public int myDefaultValue = 0;
	public bool showDefaultValue = false;
	private int mySum;

	void Start () {
	
	}
	
	void Update () {
		mySum = 0;
		foreach(UILabel child in myLabels){
			mySum+=int.Parse(child.text);
		}

		if(!showDefaultValue){
			if(mySum.ToString() != myLabel.text){
				myLabel.text = mySum.ToString();
			}
		}else{
			// With a default of 50, a sum of 30 leaves 50 showing and a sum of 60 replaces it.
			if(mySum > myDefaultValue){
				if(mySum.ToString() != myLabel.text){
					myLabel.text = mySum.ToString();
				}
			}
		}
	}

	void setDefaultValue(int newValue){
		myDefaultValue = newValue;
		myLabel.text = myDefaultValue.ToString();
		showDefaultValue = true;
	}
}
