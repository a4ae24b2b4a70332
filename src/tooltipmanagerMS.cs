/*
 * Chooses and shows one tooltip over a background. initTooltips turns every tooltip on and sends
 * it initMe; 0.01 s later it keeps the ones still active as candidates and hides them again. Both
 * show coroutines run that pass, wait 0.05 s, and prefer firstTooltip if it stays active after its
 * own initMe. Failing that, showToolTip shows a random or the first candidate with chance
 * tooltipProbability, while showFirstToolTip shows none. Any shown tooltip also turns on the
 * background and sets publicVars.tooltipShown.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class tooltipmanagerMS : MonoBehaviour
{
    public GameObject[] tooltips;

    public GameObject myBackground;

    /// <summary>
    /// The candidate list is rebuilt by every initTooltips call.
    /// </summary>
    private UnityScript.Lang.Array tooltipArray;

    public bool showOnStart;

    public GameObject firstTooltip;

    public float tooltipProbability = 1f;

    public bool showFirstOnStart;

    public bool isListedRandom = true;

    public virtual void Start()
    {
        tooltipArray = new UnityScript.Lang.Array();
        // Both flags can be set together; each coroutine then runs its own initTooltips pass.
        if (showOnStart) StartCoroutine_Auto(showToolTip());
        if (showFirstOnStart) StartCoroutine_Auto(showFirstToolTip());
    }

    public virtual void Update()
    {
    }

    public virtual System.Collections.IEnumerator initTooltips()
    {
        tooltipArray = new UnityScript.Lang.Array();
        foreach (var item in tooltips)
        {
            item.SetActive(true);
            item.SendMessage("initMe", null, SendMessageOptions.DontRequireReceiver);
        }

        // The wait lets initMe take effect, so a tooltip that is no longer active when the loop
        // runs is left out.
        yield return new WaitForSeconds(0.01f);
        foreach (var item in tooltips)
        {
            if (!item.activeSelf)
            {
                continue;
            }

            tooltipArray.Push(item);
            item.SetActive(false);
        }
    }

    public virtual System.Collections.IEnumerator showToolTip()
    {
        StartCoroutine_Auto(initTooltips());
        // 0.05 s is longer than initTooltips' 0.01 s wait, so tooltipArray is filled before it is
        // read here.
        yield return new WaitForSeconds(0.05f);
        if (firstTooltip)
        {
            firstTooltip.SetActive(true);
            firstTooltip.SendMessage("initMe", null, SendMessageOptions.DontRequireReceiver);
            yield return new WaitForSeconds(0.01f);
            // activeInHierarchy also requires active parents. If firstTooltip stayed on, it is
            // shown and the random pick is skipped.
            if (firstTooltip.activeInHierarchy)
            {
                myBackground.SetActive(true);
                publicVars.tooltipShown = true;
                firstTooltip.SetActive(true);
                yield break;
            }
        }

        // Random.Range(float, float) includes both ends, so a tooltipProbability of 1 always
        // passes.
        if (!(UnityEngine.Random.Range(0f, 1f) <= tooltipProbability))
        {
            // The candidates' initMe disabled the game and showed the background; with no tooltip
            // shown both are undone.
            if (tooltipArray.length > 0)
            {
                publicVars.gameDisabled = false;
                myBackground.SetActive(false);
            }
            yield break;
        }

        // ToBuiltin gives a GameObject[] for indexing. With no candidates, nothing is shown and
        // the background is not touched.
        var builtinArray = (GameObject[]) tooltipArray.ToBuiltin(typeof(GameObject));
        if (tooltipArray.length > 0)
        {
            myBackground.SetActive(true);
            publicVars.tooltipShown = true;
            if (isListedRandom)
            {
                // Example: with 3 candidates, index 0, 1 or 2 is chosen; otherwise the first
                // listed candidate is always used.
                builtinArray[UnityEngine.Random.Range(0, tooltipArray.length)].SetActive(true);
            }
            else
            {
                builtinArray[0].SetActive(true);
            }
        }
    }

    public virtual System.Collections.IEnumerator showFirstToolTip()
    {
        StartCoroutine_Auto(initTooltips());
        yield return new WaitForSeconds(0.05f);
        if (firstTooltip)
        {
            firstTooltip.SetActive(true);
            firstTooltip.SendMessage("initMe", null, SendMessageOptions.DontRequireReceiver);
            yield return new WaitForSeconds(0.01f);
            if (firstTooltip.activeInHierarchy)
            {
                myBackground.SetActive(true);
                publicVars.tooltipShown = true;
                firstTooltip.SetActive(true);
                yield break;
            }
        }
        // No random tooltip is offered on this path. If there are candidates, the game is
        // re-enabled and the background hidden.
        if (tooltipArray.length > 0)
        {
            publicVars.gameDisabled = false;
            myBackground.SetActive(false);
        }
    }

    public virtual void Main()
    {
    }
}
