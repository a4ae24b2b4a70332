/*
 * At Start, activates every object in myANDROID_CONTENT and deactivates every object in
 * myIPHONE_CONTENT, with no platform check.
 */
using System;
using UnityEngine;
[Serializable]
public class switch_IPHONE_ANDROID : MonoBehaviour
{
	public GameObject[] myANDROID_CONTENT;

	public GameObject[] myIPHONE_CONTENT;

	public virtual void Start()
	{
		foreach (GameObject androidContent in myANDROID_CONTENT)
		{
			androidContent.SetActive(true);
		}
		foreach (GameObject iphoneContent in myIPHONE_CONTENT)
		{
			iphoneContent.SetActive(false);
		}
	}

	public virtual void Update()
	{
	}
}
