/*
 * Bomb item in a hole. initMe stores the hole it belongs to, and each whackOnce asks that hole
 * through SendMessage to run whackExplosion. initMe must run first, otherwise myHole is null when
 * whacked.
 */
using System;
using UnityEngine;

[Serializable]
public class whackBomb : MonoBehaviour
{
    public GameObject myHole;

    public int myWhackHits = 1;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        if (publicVars.isPaused)
        {
        }
    }

    public virtual void initMe(GameObject newHole)
    {
        myHole = newHole;
    }

    public virtual void whackOnce(GameObject myCharacter)
    {
        myHole.SendMessage("whackExplosion", null, SendMessageOptions.DontRequireReceiver);
    }

    public virtual void Main()
    {
    }
}
