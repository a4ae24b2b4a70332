/*
 * Shows a tooltip once, remembering that it was shown in PlayerPrefs under a key built from the
 * object's name. initMe hides an already-shown tooltip at once, and otherwise sets
 * publicVars.gameDisabled. hideMe and acceptAndHide clear the flags and close it. onlyAccept only
 * records it as shown.
 */
using System;
using System.Collections;
using UnityEngine;
[Serializable]
public class tooltip : MonoBehaviour
{
	public string tooltipName;

	public bool repeatShowing;

	public GameObject myBackground;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void initMe()
	{
		myBackground.SetActive(true);
		if (PlayerPrefs.GetInt("tooltip_" + gameObject.name + "_shown", 0) == 1)
		{
			myBackground.SetActive(false);
			gameObject.SetActive(false);
		}
		else
		{
			publicVars.gameDisabled = true;
		}
	}

	public virtual void hideMe()
	{
		publicVars.gameDisabled = false;
		// With repeatShowing on, nothing is saved, so the tooltip appears again on every initMe.
		if (!repeatShowing)
		{
			PlayerPrefs.SetInt("tooltip_" + gameObject.name + "_shown", 1);
			PlayerPrefs.Save();
		}
		publicVars.tooltipShown = false;
		myBackground.SetActive(false);
		gameObject.SetActive(false);
	}

	public virtual IEnumerator acceptAndHide()
	{
		yield return new WaitForSeconds(0.01f);
		// Unlike hideMe, this records the tooltip as shown even when repeatShowing is set.
		PlayerPrefs.SetInt("tooltip_" + gameObject.name + "_shown", 1);
		PlayerPrefs.Save();
		yield return new WaitForSeconds(0.01f);
		publicVars.gameDisabled = false;
		publicVars.tooltipShown = false;
		myBackground.SetActive(false);
		gameObject.SetActive(false);
	}

	public virtual void onlyAccept()
	{
		// Records acceptance but leaves the tooltip visible and publicVars.gameDisabled unchanged.
		publicVars.tooltipShown = false;
		PlayerPrefs.SetInt("tooltip_" + gameObject.name + "_shown", 1);
		PlayerPrefs.Save();
	}
}
