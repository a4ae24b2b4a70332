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
		// Compares against points plus the stored total but displays only the stored total, so
		// while points is nonzero the label is rewritten every frame.
		if(publicVars.points+PlayerPrefs.GetInt("totalPoints",0) != int.Parse(myLabel.text)){
			myLabel.text = PlayerPrefs.GetInt("totalPoints",0).ToString();
		}
	}
}
