using UnityEngine;

[System.Serializable]
public class TotalScoreLookup : MonoBehaviour {

	public UILabel myLabel;

	public virtual void Start () {
		// int.Parse throws if the label text is not a plain integer, so the label must start with
		// a number.
		if(publicVars.points != int.Parse(myLabel.text)){
			myLabel.text = publicVars.points.ToString();
		}
	}

	public virtual void Update () {
		// Displays the stored total, rewritten only when it changes.
		if(PlayerPrefs.GetInt("totalPoints",0) != int.Parse(myLabel.text)){
			myLabel.text = PlayerPrefs.GetInt("totalPoints",0).ToString();
		}
	}
}
