/*
 * Moves this object once, in Start, by myOffset: in parent space through localPosition when
 * isLocal is set, otherwise in world space; nothing moves it afterwards.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class localOffsetFromStart : MonoBehaviour
{
    public Vector3 myOffset = new();

    public bool isLocal;

    public virtual void Start()
    {
        if (isLocal)
        {
            transform.localPosition = transform.localPosition + myOffset;
        }
        else
        {
            transform.position = transform.position + myOffset;
        }
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
