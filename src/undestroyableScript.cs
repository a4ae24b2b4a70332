/*
 * Marks its GameObject in Start so Unity keeps it alive when a new scene loads.
 */
using System;
using UnityEngine;

[Serializable]
public class undestroyableScript : MonoBehaviour
{
    public virtual void Start()
    {
        UnityEngine.Object.DontDestroyOnLoad(gameObject);
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
