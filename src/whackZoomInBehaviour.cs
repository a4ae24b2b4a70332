/*
 * Plays the zoom-in clip when publicVars.isPaused becomes true and the zoom-out clip when it turns
 * false. isOut records which clip played last, so each clip starts once per change rather than
 * every frame. Because it starts true, an unpaused start plays nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class whackZoomInBehaviour : MonoBehaviour
{
    public AnimationClip zoomInAnim;

    public AnimationClip zoomOutAnim;

    private bool isZooming;

    private bool isOut = true;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        if (publicVars.isPaused)
        {
            if (isOut)
            {
                zoomIn();
            }

            return;
        }

        if (!isOut)
        {
            zoomOut();
        }
    }

    public virtual void zoomIn()
    {
        isOut = false;
        // Play starts the clip without a crossfade, stopping other clips on this Animation.
        animation.Play(zoomInAnim.name);
    }

    public virtual void zoomOut()
    {
        isOut = true;
        animation.Play(zoomOutAnim.name);
    }

    public virtual void zoomInstantIn()
    {
    }

    public virtual void zoomInstantOut()
    {
    }

    public virtual void Main()
    {
    }
}
