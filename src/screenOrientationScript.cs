/*
 * Switches a set of objects between two layouts based on screen orientation: landscape applies
 * bigScaleVector and adds offsetVector, while portrait and any other orientation apply
 * smallScaleVector and subtract it. isBig and isSmall track the current layout and start false, so
 * the first Update always applies one.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class screenOrientationScript : MonoBehaviour
{
	public bool isBig = false;
    
	public bool isSmall = false;
    
	public bool forceSwitch = false;
    
	public bool isEnabled = true;
    
	public Vector3 smallScaleVector;
    
	public Vector3 bigScaleVector;
    
	public Vector3 offsetVector;
    
	public GameObject[] myScaleGO;
    
	public GameObject[] myOffsetGO;
    
	public virtual void  Start()
	{
	}
    
	public virtual void  Update()
	{
		// A forced flip lasts only while isEnabled is false; otherwise the orientation check below
		// restores the layout in the same frame.
		if (forceSwitch)
		{
			if (isSmall)
			{
				makeBig();
			}
			else
			{
				makeSmall();
			}
			forceSwitch = false;
		}
		if (isEnabled)
		{
			ScreenOrientation orientation = Screen.orientation;
			if (orientation == ScreenOrientation.LandscapeRight || orientation == ScreenOrientation.LandscapeLeft)
			{
				if (!this.isBig)
				{
					makeBig();
				}
			}
			else if (orientation == ScreenOrientation.Portrait || orientation == ScreenOrientation.PortraitUpsideDown)
			{
				if (!this.isSmall)
				{
					makeSmall();
				}
			}
			else
			{
				if (!this.isSmall)
				{
					makeSmall();
				}
			}
		}
	}
    
	public virtual void makeBig()
	{
		if (isBig)
		{
			return ;
		}
		isBig = true;
		isSmall = false;
		foreach (GameObject target in this.myScaleGO)
		{
			target.transform.localScale = this.bigScaleVector;
		}
		foreach (GameObject target in this.myOffsetGO)
		{
			// The offset is relative: from y 0 with offset y 1, a first makeSmall moves to -1 and
			// a later makeBig back to 0; the early-return guards keep calls alternating.
			target.transform.localPosition = (target.transform.localPosition + this.offsetVector);
		}
	}
    
	public virtual void makeSmall()
	{
		if (isSmall)
		{
			return ;
		}
		isSmall = true;
		isBig = false;
		foreach (GameObject target in this.myScaleGO)
		{
			target.transform.localScale = this.smallScaleVector;
		}
		foreach (GameObject target in this.myOffsetGO)
		{
			target.transform.localPosition = (target.transform.localPosition - this.offsetVector);
		}
	}
    
	public virtual void  Main()
	{
	}
}
