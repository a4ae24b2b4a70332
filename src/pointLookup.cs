/*
 * Keeps a UI label showing the global points value, rewriting its text only when the text is not a
 * number or differs from publicVars.points.
 */
using UnityEngine;

[System.Serializable]
public class pointLookup : UnityEngine.MonoBehaviour {
	public UILabel myLabel;

	public pointLookup()
	{
	}
	
	public virtual void Start()
	{
		int shownPoints;
		if (!int.TryParse(myLabel.text, out shownPoints) || publicVars.points != shownPoints)
		{
			myLabel.text = publicVars.points.ToString();
		}
	}

	public virtual void Update()
	{
		int shownPoints;
		if (!int.TryParse(myLabel.text, out shownPoints) || publicVars.points != shownPoints)
		{
			myLabel.text = publicVars.points.ToString();
		}
	}
}
