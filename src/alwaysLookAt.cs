/*
 * Turns this object every frame to face lookAtObject. Each lock flag then copies one raw
 * quaternion component back from the rotation recorded at Start. mainMonsterBehaviour changes the
 * target at run time by sending setLookAtObject to its own GameObject.
 */
using System;
using UnityEngine;

[Serializable]
public class alwaysLookAt : MonoBehaviour
{
    public GameObject myRotationObject;

    public GameObject lookAtObject;

    public bool lockX;

    public bool lockY;

    public bool lockZ;

    /// <summary>
    /// This is captured once in Start. After each LookAt, the lock flags copy its x, y or z
    /// quaternion component back; these are not Euler angles.
    /// </summary>
    private Quaternion myStartRotation;

    public virtual void Start()
    {
        myStartRotation = transform.rotation;
    }

    public virtual void Update()
    {
        // With no target, the rotation is left exactly as it was and no lock is applied.
        if (!lookAtObject)
        {
            return;
        }

        transform.LookAt(lookAtObject.transform);
        if (lockX)
        {
            // Quaternion is a struct, so the rotation is read into a local, one component is
            // replaced, and the whole value is written back.
            Quaternion rotation = transform.rotation;
            rotation.x = myStartRotation.x;
            transform.rotation = rotation;
        }

        if (lockY)
        {
            Quaternion rotation = transform.rotation;
            rotation.y = myStartRotation.y;
            transform.rotation = rotation;
        }

        if (!lockZ)
        {
            return;
        }

        Quaternion lockedRotation = transform.rotation;
        lockedRotation.z = myStartRotation.z;
        transform.rotation = lockedRotation;
    }

    public virtual void setLookAtObject(GameObject GO)
    {
        lookAtObject = GO;
    }

    public virtual void Main()
    {
    }
}
