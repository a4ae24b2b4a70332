/*
 * Drives the player's monster. When other objects message it, it plays a random whack, knockout,
 * death or highscore clip and sound, and it aims itself by sending setLookAtObject to its own
 * GameObject. Timing uses myTimeScript.myRealTime. whackAt and jumpToObject set startTime and
 * myTargetHole; 0.05 s later Update drops the target and queues idle, and after 3 s it marks the
 * monster idle once and turns it to the camera. missOver makes Update keep turning it to the
 * camera.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class mainMonsterBehaviour : MonoBehaviour
{
    public AnimationClip myJumpAnim;

    public AnimationClip myIdleAnim;

    public AnimationClip myKOAnim;

    public AnimationClip[] myWhackAnim;

    public GameObject myCamera;

    public GameObject myTargetHole;

    public float jumpTime = 0.1f;

    private Vector3 startPoint = new();

    private float startTime = 0f;

    private bool newTargetHole;

    private float proceeding = 0f;

    private bool isJumping;

    private Vector3 resetPosition = new();

    private float maxJumpHeight = 1f;

    private float dumJumpHeight = 0f;

    private GameObject myTempTarget;

    private Vector3 dumStartPoint = new();

    private bool jump1;

    private bool jump2;

    private bool isIdling;

    public AnimationClip[] myBombDieAnim;

    public AudioClip[] myBombDieSound;

    public AnimationClip[] myMissDieAnim;

    public AudioClip[] myMissDieSound;

    public AnimationClip[] myNewHighscoreAnim;

    public AudioClip[] myNewHighscoreSound;

    public AudioSource myAudioSource;

    public bool missOver;

    public virtual void Start()
    {
        resetPosition = transform.position;
        // The texture index is the PlayerPrefs int under publicVars.lastPlayer joined with
        // "MonsterID", defaulting to 0. The stored ID must be a valid index into
        // publicVars.myTextureArray.
        gameObject.SendMessage("changeTexture", publicVars.myTextureArray[PlayerPrefs.GetInt(RuntimeServices.op_Addition(publicVars.lastPlayer, "MonsterID"), 0)], SendMessageOptions.DontRequireReceiver);
    }

    public virtual void Update()
    {
        // This runs before the pause test, so while missOver stays set the monster is turned to
        // the camera every frame, even during a pause.
        if (missOver && myCamera)
        {
            gameObject.SendMessage("setLookAtObject", myCamera, SendMessageOptions.DontRequireReceiver);
        }

        if (publicVars.isPaused)
        {
            return;
        }


        // The first unpaused frame clears missOver, so the repeated camera turn after
        // dieAnimMisses lasts only while the game is paused.
        if (missOver)
        {
            missOver = false;
        }

        if (myTargetHole)
        {
            // Example: a whack at startTime 10 queues idle, with a 0.2 s fade, on the first frame
            // after 10.05; the whack clip plays out before it.
            if (myTimeScript.myRealTime > startTime + 0.05f)
            {
                myTargetHole = null;
                animation.CrossFadeQueued(myIdleAnim.name, 0.2f);
            }
        }

        if (isIdling)
        {
            return;
        }

        // isIdling makes the camera turn happen only once per whack. Example: with startTime 10 it
        // happens on the first frame after 13. whackAt clears the flag again; jumpToObject does
        // not.
        if (!(myTimeScript.myRealTime > startTime + 3))
        {
            return;
        }

        isIdling = true;
        if (myCamera)
        {
            gameObject.SendMessage("setLookAtObject", myCamera, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Restarts the idle timer, cuts straight to a random whack clip (PlayNow, 0.01 s fade) and
    /// turns the monster toward newTarget. Update queues idle 0.05 s later.
    /// </summary>
    public virtual void whackAt(GameObject newTarget)
    {
        isIdling = false;
        startTime = myTimeScript.myRealTime;
        myTargetHole = newTarget;
        if (myWhackAnim.Length > 0)
        {
            // Random.Range(int, int) excludes its upper bound, so any index from 0 to Length-1 can
            // be chosen.
            animation.CrossFadeQueued(myWhackAnim[UnityEngine.Random.Range(0, myWhackAnim.Length)].name, 0.01f, QueueMode.PlayNow);
        }

        gameObject.SendMessage("setLookAtObject", newTarget, SendMessageOptions.DontRequireReceiver);
    }

    public virtual void jumpToObject(GameObject newTarget)
    {
        // A repeated request for the current target is ignored. Otherwise any JumpAndBack state is
        // cleared and the start position and time of a new jump are recorded.
        if (myTargetHole == newTarget)
        {
            return;
        }

        jump1 = false;
        jump2 = false;
        myTempTarget = null;
        newTargetHole = true;
        isJumping = true;
        myTargetHole = newTarget;
        startPoint = transform.position;
        startTime = myTimeScript.myRealTime;
        proceeding = 0;
    }

    public virtual void JumpAndBack(GameObject tempTarget)
    {
        myTempTarget = tempTarget;
        // This reads myTargetHole, so whackAt or jumpToObject must have set it first. The current
        // hole is told it is blocked for 0.3 s.
        myTargetHole.SendMessage("setBlockedFor", 0.3f, SendMessageOptions.DontRequireReceiver);
        jump1 = true;
        jump2 = false;
        startPoint = transform.position;
        startTime = myTimeScript.myRealTime;
        proceeding = 0;
    }

    public virtual void setCamera(GameObject GO)
    {
        myCamera = GO;
    }

    public virtual void setDead()
    {
        animation.CrossFadeQueued(myKOAnim.name, 0.2f, QueueMode.PlayNow);
    }

    public virtual void dieAnimMisses()
    {
        if (myMissDieAnim.Length > 0)
        {
            animation.CrossFadeQueued(myMissDieAnim[UnityEngine.Random.Range(0, myMissDieAnim.Length)].name, 0.01f, QueueMode.PlayNow);
        }

        if (myMissDieSound.Length > 0)
        {
            // A random pitch between 0.5 and 2 is applied even when sound is off; only playback
            // depends on publicVars.soundEnabled.
            myAudioSource.pitch = UnityEngine.Random.Range(0.5f, 2f);
            if (publicVars.soundEnabled)
            {
                myAudioSource.PlayOneShot(myMissDieSound[UnityEngine.Random.Range(0, myMissDieSound.Length)], 1f);
            }
        }

        // The camera turn in Update is triggered by this flag.
        missOver = true;
    }

    public virtual void dieAnimBomb()
    {
        if (myBombDieAnim.Length > 0)
        {
            animation.CrossFadeQueued(myBombDieAnim[UnityEngine.Random.Range(0, myBombDieAnim.Length)].name, 0.01f, QueueMode.PlayNow);
        }

        if (myBombDieSound.Length > 0)
        {
            myAudioSource.pitch = UnityEngine.Random.Range(0.5f, 2f);
            if (publicVars.soundEnabled)
            {
                myAudioSource.PlayOneShot(myBombDieSound[UnityEngine.Random.Range(0, myBombDieSound.Length)], 1f);
            }
        }
    }

    /// <summary>
    /// Must be started as a coroutine. It plays a highscore clip and sound, sets missOver, waits 5
    /// s of scaled time, then cuts straight to idle and clears missOver.
    /// </summary>
    public virtual System.Collections.IEnumerator newHighscore()
    {
        if (myNewHighscoreAnim.Length > 0)
        {
            animation.CrossFadeQueued(myNewHighscoreAnim[UnityEngine.Random.Range(0, myNewHighscoreAnim.Length)].name, 0.01f, QueueMode.PlayNow);
        }

        if (myNewHighscoreSound.Length > 0)
        {
            myAudioSource.pitch = UnityEngine.Random.Range(0.5f, 2f);
            if (publicVars.soundEnabled)
            {
                myAudioSource.PlayOneShot(myNewHighscoreSound[UnityEngine.Random.Range(0, myNewHighscoreSound.Length)], 1f);
            }
        }

        missOver = true;
        yield return new WaitForSeconds(5f);
        animation.CrossFadeQueued(myIdleAnim.name, 0.2f, QueueMode.PlayNow);
        missOver = false;
    }

    public virtual void Main()
    {
    }
}
