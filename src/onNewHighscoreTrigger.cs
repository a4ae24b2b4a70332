/*
 * Declares Inspector fields for objects to activate, prefabs to spawn, sounds and a spawn point.
 * The class itself does nothing in Start or Update.
 */
using System;
using UnityEngine;

[Serializable]
public class onNewHighscoreTrigger : MonoBehaviour
{
    public GameObject[] myActivateObjects;

    public GameObject[] myInstObjects;

    public AudioClip[] mySounds;

    public GameObject mySpawnPosition;

    private bool wasShot = true;

    private int scoreWhack;

    private bool newHigh;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
