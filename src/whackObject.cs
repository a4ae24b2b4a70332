/*
 * Plays the appear, disappear or whacked effects of an object that pops out of a hole. Each effect
 * is set up as arrays of scripts to enable, clips, sounds and particle prefabs; one random entry
 * is used from each non-empty array. objectAppear is a coroutine that first resets the local
 * position to startOffset. clearMe, objectDisappear and objectWhack exclude each other through
 * isWhacked: the first one called wins and destroys the GameObject 1 s later.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class whackObject : MonoBehaviour
{
    public Vector3 startOffset = new();

    public MonoBehaviour[] objectAppearScript;

    public AnimationClip[] objectAppearAnim;

    public AudioClip[] objectAppearSound;

    public GameObject[] objectAppearParticles;

    public MonoBehaviour[] objectDisappearScript;

    public AnimationClip[] objectDisappearAnim;

    public AudioClip[] objectDisappearSound;

    public GameObject[] objectDisappearParticles;

    public MonoBehaviour[] whackScript;

    public AnimationClip[] whackAnim;

    public AudioClip[] whackSound;

    public GameObject[] whackParticles;

    public GameObject[] whackParticles2;

    public AnimationClip[] idleAnim;

    public AudioSource myAudioSource;

    /// <summary>
    /// Set by whichever of clearMe, objectDisappear or objectWhack runs first; every later call to
    /// any of them returns at once.
    /// </summary>
    private bool isWhacked;

    /// <summary>
    /// Scratch index, so the same random prefab supplies both the instance and, in the disappear
    /// and whack effects, its rotation.
    /// </summary>
    private int dumPosition;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        if (publicVars.isPaused)
        {
        }
    }

    public virtual IEnumerator objectAppear()
    {
        // The offset is set relative to the parent, before the 0.01 s wait, so the object is in
        // place before its scripts and clips start.
        transform.localPosition = startOffset;
        yield return new WaitForSeconds(0.01f);
        foreach (var item in objectAppearScript)
        {
            item.enabled = true;
        }

        if (objectAppearAnim.Length > 0)
        {
            animation.CrossFadeQueued(objectAppearAnim[UnityEngine.Random.Range(0, objectAppearAnim.Length)].name, 0.1f, QueueMode.PlayNow);
        }

        if (idleAnim.Length > 0)
        {
            // CompleteOthers makes the idle clip wait until the appear clip has finished.
            animation.CrossFadeQueued(idleAnim[UnityEngine.Random.Range(0, idleAnim.Length)].name, 0.1f, QueueMode.CompleteOthers);
        }

        if (objectAppearSound.Length > 0)
        {
            // The appear pitch range is 0.9 to 2, narrower than the 0.5 to 2 used for the
            // disappear and whack sounds.
            myAudioSource.pitch = UnityEngine.Random.Range(0.9f, 2f);
            if (publicVars.soundEnabled)
            {
                myAudioSource.PlayOneShot(objectAppearSound[UnityEngine.Random.Range(0, objectAppearSound.Length)], 1f);
            }
        }

        if (objectAppearParticles.Length <= 0)
        {
            yield break;
        }

        dumPosition = UnityEngine.Random.Range(0, objectAppearParticles.Length);
        // Appear particles take this object's rotation; disappear and whack particles keep their
        // prefab's own rotation.
        UnityEngine.Object.Instantiate(objectAppearParticles[dumPosition], transform.position, transform.rotation);
    }

    /// <summary>
    /// Quiet removal: it enables the disappear scripts and plays a disappear clip at once with Play
    /// (no crossfade), but plays no sound and spawns no particles.
    /// </summary>
    public virtual void clearMe()
    {
        if (isWhacked)
        {
            return;
        }

        isWhacked = true;
        if (objectDisappearAnim.Length > 0)
        {
            animation.Play(objectDisappearAnim[UnityEngine.Random.Range(0, objectDisappearAnim.Length)].name);
        }

        foreach (var item in objectDisappearScript)
        {
            item.enabled = true;
        }

        // The 1 s delay lets the clip and the enabled scripts run before the object is removed.
        UnityEngine.Object.Destroy(gameObject, 1);
    }

    public virtual void objectDisappear()
    {
        if (isWhacked)
        {
            return;
        }

        isWhacked = true;
        foreach (var item in objectDisappearScript)
        {
            item.enabled = true;
        }

        if (objectDisappearAnim.Length > 0)
        {
            animation.CrossFadeQueued(objectDisappearAnim[UnityEngine.Random.Range(0, objectDisappearAnim.Length)].name, 0.1f, QueueMode.PlayNow);
        }

        if (objectDisappearSound.Length > 0)
        {
            myAudioSource.pitch = UnityEngine.Random.Range(0.5f, 2f);
            if (publicVars.soundEnabled)
            {
                myAudioSource.PlayOneShot(objectDisappearSound[UnityEngine.Random.Range(0, objectDisappearSound.Length)], 1f);
            }
        }

        if (objectDisappearParticles.Length > 0)
        {
            dumPosition = UnityEngine.Random.Range(0, objectDisappearParticles.Length);
            // The particles spawn at this object's position but keep the prefab's rotation.
            UnityEngine.Object.Instantiate(objectDisappearParticles[dumPosition], transform.position, objectDisappearParticles[dumPosition].transform.rotation);
        }

        UnityEngine.Object.Destroy(gameObject, 1);
    }

    public virtual void objectWhack()
    {
        if (isWhacked)
        {
            return;
        }

        isWhacked = true;
        foreach (var item in whackScript)
        {
            item.enabled = true;
        }

        if (whackAnim.Length > 0)
        {
            animation.CrossFadeQueued(whackAnim[UnityEngine.Random.Range(0, whackAnim.Length)].name, 0.1f, QueueMode.PlayNow);
        }

        if (whackSound.Length > 0)
        {
            myAudioSource.pitch = UnityEngine.Random.Range(0.5f, 2f);
            if (publicVars.soundEnabled)
            {
                myAudioSource.PlayOneShot(whackSound[UnityEngine.Random.Range(0, whackSound.Length)], 1f);
            }
        }

        if (whackParticles.Length > 0)
        {
            dumPosition = UnityEngine.Random.Range(0, whackParticles.Length);
            UnityEngine.Object.Instantiate(whackParticles[dumPosition], transform.position, whackParticles[dumPosition].transform.rotation);
        }

        // A second, independent particle array lets one whack spawn two effects, each picked at
        // random from its own list.
        if (whackParticles2.Length > 0)
        {
            dumPosition = UnityEngine.Random.Range(0, whackParticles2.Length);
            UnityEngine.Object.Instantiate(whackParticles2[dumPosition], transform.position, whackParticles2[dumPosition].transform.rotation);
        }

        UnityEngine.Object.Destroy(gameObject, 1);
    }

    public virtual void Main()
    {
    }
}
