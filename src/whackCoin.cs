/*
 * Coin item in a hole. initMe stores the hole, and each whackOnce adds 10 coins through
 * publicVars.addCoins and then sends whackConfirm to that hole. Every call adds another 10.
 */
using System;
using UnityEngine;

[Serializable]
public class whackCoin : MonoBehaviour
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
        publicVars.addCoins(10);
        myHole.SendMessage("whackConfirm", null, SendMessageOptions.DontRequireReceiver);
    }

    public virtual void Main()
    {
    }
}
