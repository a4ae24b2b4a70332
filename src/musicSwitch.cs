/*
 * Keeps a music toggle's on and off symbols in step with the "musicEnabled" PlayerPrefs int and
 * publicVars.musicEnabled. The stored value wins. Start, and any frame where the global flag
 * differs from isOn, reloads from PlayerPrefs, so setting publicVars.musicEnabled alone elsewhere
 * is overwritten on the next frame.
 */
using System;
using UnityEngine;

[Serializable]
public class musicSwitch : MonoBehaviour
{
    public GameObject myOnSymbol;

    public GameObject myOffSymbol;

    private bool isOn;

    public virtual void Start()
    {
        reloadMusicSettings();
    }

    public virtual void Update()
    {
        if (isOn != publicVars.musicEnabled)
        {
            reloadMusicSettings();
        }
    }

    public virtual void reloadMusicSettings()
    {
        // A missing key reads as 0, so music counts as off until switchMusic stores 1.
        if (PlayerPrefs.GetInt("musicEnabled", 0) == 1)
        {
            publicVars.musicEnabled = true;
            myOnSymbol.SetActive(true);
            myOffSymbol.SetActive(false);
            isOn = true;
            return;
        }

        publicVars.musicEnabled = false;
        myOnSymbol.SetActive(false);
        myOffSymbol.SetActive(true);
        isOn = false;
    }

    public virtual void switchMusic()
    {
        // Flips the stored int, then sets the flag, the symbols and isOn together. The next Update
        // therefore finds them equal and does not reload.
        if (PlayerPrefs.GetInt("musicEnabled", 0) == 1)
        {
            PlayerPrefs.SetInt("musicEnabled", 0);
            publicVars.musicEnabled = false;
            myOnSymbol.SetActive(false);
            myOffSymbol.SetActive(true);
            isOn = false;
        }
        else
        {
            PlayerPrefs.SetInt("musicEnabled", 1);
            publicVars.musicEnabled = true;
            myOnSymbol.SetActive(true);
            myOffSymbol.SetActive(false);
            isOn = true;
        }
    }

    public virtual void Main()
    {
    }
}
