using System;
using UnityEngine;
[Serializable]
public class switch_IPHONE_ANDROID : MonoBehaviour
{
	public GameObject[] myANDROID_CONTENT;

	public GameObject[] myIPHONE_CONTENT;

	/// <summary>
	/// Android objects are always enabled and iPhone objects always disabled, whatever the
	/// platform.
	/// </summary>
	public virtual void Start()
	{
		GameObject[] array = myANDROID_CONTENT;
		foreach (GameObject androidContent in array)
		{
			androidContent.SetActive(true);
		}
		GameObject[] array2 = myIPHONE_CONTENT;
		foreach (GameObject iphoneContent in array2)
		{
			iphoneContent.SetActive(false);
		}
	}

	public virtual void Update()
	{
	}
}
