/*
 * Once every checkNext seconds of real time, compares the global sound flag with the state it last
 * applied. It plays or pauses myAudioSource only when the two differ.
 */
using System;
using UnityEngine;
[Serializable]
public class soundListenerEnabler : MonoBehaviour
{
	public float checkNext = 1f;

	private float lastchecked;

	public AudioSource myAudioSource;

	public bool isEnabled;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		if (!(myTimeScript.myRealTime <= lastchecked))
		{
			if (publicVars.soundEnabled != isEnabled)
			{
				if (publicVars.soundEnabled)
				{
					myAudioSource.Play();
				}
				if (!publicVars.soundEnabled)
				{
					myAudioSource.Pause();
				}
				// Recording the applied state stops Play from being called again on every check.
				isEnabled = publicVars.soundEnabled;
			}
			lastchecked = myTimeScript.myRealTime + checkNext;
		}
	}
}
