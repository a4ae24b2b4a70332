/*
 * Runs a show/hide transition for a scene element through the blendIn and blendOut coroutines.
 * Each one toggles the blendSprites objects, swaps which script list is enabled, plays a sound and
 * a clip on myAnimObject, and forwards the same message name to each child so nested instances
 * follow. Start clears both busy flags and, when autoBlendOut is set, begins blendOut at once.
 * Each coroutine has its own busy flag, so a repeat call while it runs returns immediately, but a
 * blendIn and a blendOut can still overlap.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class sceneBlendScript : MonoBehaviour
{
	public MonoBehaviour[] blendInScripts;
    
	public MonoBehaviour[] blendOutScripts;
    
	public AnimationClip blendInAnimation;
    
	public GameObject myAnimObject;
    
	public bool forceBlendIn = false;
    
	public GameObject[] blendChildren;
    
	public AnimationClip blendOutAnimation;
    
	public GameObject[] blendSprites;
    
	/// <summary>
	/// Seconds blendOut waits after starting its clip and child messages before it hides
	/// blendSprites and, if asked, deactivates the object.
	/// </summary>
	public float blendDuration = 1.5f;
    
	public bool blendInActive = false;
    
	public bool blendOutActive = false;
    
	public float blendInDelay = 0;
    
	public float blendOutDelay = 0;
    
	public bool autoBlendOut = true;
    
	public bool disableAfterFinish = false;
    
	public AudioClip blendInSound;
    
	public AudioClip blendOutSound;
    
	public AudioSource myAudioSource;
    
	public virtual void  Start()
	{
		// Serialized flags could arrive true from the Inspector, which would make the first
		// coroutine call return without doing anything.
		blendOutActive = false;
		blendInActive = false;
		startScript();
	}
    
	public virtual void  startScript()
	{
		if (autoBlendOut)
		{
			StartCoroutine_Auto(blendOut());
		}
	}
    
	public virtual void  Update()
	{
	}
    
	public virtual IEnumerator blendIn()
	{
		this.forceBlendIn = false;
		// Busy guard: only one blendIn runs at a time; the flag is cleared at the end of this
		// coroutine.
		if (this.blendInActive)
		{
			yield break;
		}
		this.blendInActive = true;
		if (this.blendInDelay > 0)
		{
			yield return new WaitForSeconds(this.blendInDelay);
		}
		foreach (GameObject sprite in this.blendSprites)
		{
			sprite.SetActive(true);
		}
		if (publicVars.soundEnabled && this.blendInSound)
		{
			if (this.myAudioSource)
			{
				// Pitch is randomised between 0.75 and 1.5 on each play, so repeated transitions
				// do not sound identical.
				this.myAudioSource.pitch = UnityEngine.Random.Range(0.75f, 1.5f);
				this.myAudioSource.PlayOneShot(this.blendInSound, 1f);
			}
			else
			{
				// Without an assigned source, the clip plays from a temporary source at this
				// object's position.
				AudioSource.PlayClipAtPoint(this.blendInSound, this.transform.position);
			}
		}
		foreach (MonoBehaviour script in this.blendInScripts)
		{
			script.enabled = true;
		}
		foreach (MonoBehaviour script in this.blendOutScripts)
		{
			script.enabled = false;
		}
		foreach (GameObject go in this.blendChildren)
		{
			if (!go.activeSelf)
			{
				go.SetActive(true);
			}
			// The wait falls between activating a child and sending it blendIn, so a child that
			// was just activated gets at least a frame first; with five children the last message
			// arrives no sooner than 0.05 s later.
			yield return new WaitForSeconds(0.01f);
			go.SendMessage("blendIn", null, SendMessageOptions.DontRequireReceiver);
		}
		if (this.myAnimObject)
		{
			// blendInAnimation must be assigned whenever myAnimObject is, because its name is read
			// here.
			this.myAnimObject.animation.Play(this.blendInAnimation.name);
		}
		// The flag is cleared as soon as the clip starts, not when it finishes.
		this.blendInActive = false;
	}
    
	/// <summary>
	/// Starts and immediately stops the blend-out clip on myAnimObject; flags, scripts, sprites and
	/// children are left untouched.
	/// </summary>
	public virtual void  justShowMe()
	{
		if (this.myAnimObject)
		{
			this.myAnimObject.animation.Play(this.blendOutAnimation.name);
			this.myAnimObject.animation.Stop();
		}
	}
    
	public virtual IEnumerator blendOut()
	{
		this.forceBlendIn = false;
		if (this.blendOutActive)
		{
			yield break;
		}
		this.blendOutActive = true;
		if (this.blendOutDelay > 0)
		{
			yield return new WaitForSeconds(this.blendOutDelay);
		}
		// Sprites are switched on for the length of the transition and switched off again after
		// blendDuration.
		foreach (GameObject sprite in this.blendSprites)
		{
			sprite.SetActive(true);
		}
		foreach (MonoBehaviour script in this.blendInScripts)
		{
			script.enabled = false;
		}
		foreach (MonoBehaviour script in this.blendOutScripts)
		{
			script.enabled = true;
		}
		if (publicVars.soundEnabled && this.blendOutSound)
		{
			if (this.myAudioSource)
			{
				this.myAudioSource.pitch = UnityEngine.Random.Range(0.75f, 1.5f);
				this.myAudioSource.PlayOneShot(this.blendOutSound, 1f);
			}
			else
			{
				AudioSource.PlayClipAtPoint(this.blendOutSound, this.transform.position);
			}
		}
		if (this.myAnimObject)
		{
			this.myAnimObject.animation.Play(this.blendOutAnimation.name);
		}
		foreach (GameObject go in this.blendChildren)
		{
			if (!go.activeSelf)
			{
				go.SetActive(true);
			}
			// Unlike blendIn, every child is told in the same frame, with no stagger.
			go.SendMessage("blendOut", null, SendMessageOptions.DontRequireReceiver);
		}
		yield return new WaitForSeconds(this.blendDuration);
		foreach (GameObject sprite in this.blendSprites)
		{
			sprite.SetActive(false);
		}
		// Cleared before the optional deactivation, so a later blendOut is not blocked once the
		// object is active again.
		this.blendOutActive = false;
		if (this.disableAfterFinish)
		{
			this.gameObject.SetActive(false);
		}
	}
    
	public virtual void  Main()
	{
	}
}
