using System;
using UnityEngine;

/// <summary>
/// Turns this object toward lookAtObject each frame, optionally holding chosen quaternion
/// components at their start values.
/// </summary>
[Serializable]
public class alwaysLookAt : MonoBehaviour
{
    public GameObject myRotationObject;

    public GameObject lookAtObject;

    public bool lockX;

    public bool lockY;

    public bool lockZ;

    private Quaternion myStartRotation;

    public virtual void Start()
    {
        myStartRotation = transform.rotation;
    }

    public virtual void Update()
    {
        if (!lookAtObject)
        {
            return;
        }

        // Locking writes raw quaternion components, not Euler angles, and the result is not
        // renormalised.
        transform.LookAt(lookAtObject.transform);
        float num;
        Quaternion quaternion;
        float num2;
        Quaternion quaternion2;
        float num3;
        Quaternion quaternion3;
        if (lockX)
        {
            num = myStartRotation.x;
            quaternion = transform.rotation;
            quaternion.x = num;
            transform.rotation = quaternion;
        }

        if (lockY)
        {
            num2 = myStartRotation.y;
            quaternion2 = transform.rotation;
            quaternion2.y = num2;
            transform.rotation = quaternion2;
        }

        // Without a Z lock the method ends here.
        if (!lockZ)
        {
            return;
        }

        num3 = myStartRotation.z;
        quaternion3 = transform.rotation;
        quaternion3.z = num3;
        transform.rotation = quaternion3;
    }

    public virtual void setLookAtObject(GameObject GO)
    {
        lookAtObject = GO;
    }

    public virtual void Main()
    {
    }
}
