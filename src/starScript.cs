/*
 * collected() turns on the star icon, asks it to blendOut, and spawns each prefab in
 * myDisableParticle at this object's position with that prefab's own rotation. resetMe() hides the
 * icon again.
 */
using System;
using UnityEngine;
[Serializable]
public class starScript : MonoBehaviour
{
	public GameObject myGreyIcon;

	public GameObject myStarIcon;

	public GameObject[] myDisableParticle;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void resetMe()
	{
		myStarIcon.SetActive(false);
	}

	public virtual void collected()
	{
		myStarIcon.SetActive(true);
		myStarIcon.SendMessage("blendOut", null, SendMessageOptions.DontRequireReceiver);
		foreach (GameObject particle in myDisableParticle)
		{
			Instantiate(particle, transform.position, particle.transform.rotation);
		}
	}
}
