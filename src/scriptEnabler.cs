/*
 * Turns on each script in myScripts when enableMe is called; nothing here turns them off again.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class scriptEnabler : MonoBehaviour
{
	public MonoBehaviour[] myScripts;
    
	public virtual void  Start()
	{
	}
    
	public virtual void  Update()
	{
	}
    
	public virtual void  enableMe()
	{
		foreach (MonoBehaviour script in this.myScripts)
		{
			script.enabled = true;
		}
	}
    
	public virtual void  Main()
	{
	}
}
