/*
 * Keeps a sound toggle's on and off symbols in step with the "soundEnabled" PlayerPrefs int and
 * publicVars.soundEnabled. The stored value wins: Start, and any frame where the global flag
 * differs from isOn, reloads from PlayerPrefs. Other scripts read publicVars.soundEnabled before
 * calling PlayOneShot.
 */
using System;
using UnityEngine;

[Serializable]
public class soundSwitch : MonoBehaviour
{
    public GameObject myOnSymbol;

    public GameObject myOffSymbol;

    private bool isOn;

    public virtual void Start()
    {
        reloadSoundSettings();
    }

    public virtual void Update()
    {
        if (isOn != publicVars.soundEnabled)
        {
            reloadSoundSettings();
        }
    }

    public virtual void reloadSoundSettings()
    {
        // A missing key reads as 0, so sound counts as off until switchSound stores 1.
        if (PlayerPrefs.GetInt("soundEnabled", 0) == 1)
        {
            publicVars.soundEnabled = true;
            myOnSymbol.SetActive(true);
            myOffSymbol.SetActive(false);
            isOn = true;
            return;
        }

        publicVars.soundEnabled = false;
        myOnSymbol.SetActive(false);
        myOffSymbol.SetActive(true);
        isOn = false;
    }

    public virtual void switchSound()
    {
        // Flips the stored int, then sets the flag, the symbols and isOn together. The next Update
        // therefore finds them equal and does not reload.
        if (PlayerPrefs.GetInt("soundEnabled", 0) == 1)
        {
            PlayerPrefs.SetInt("soundEnabled", 0);
            publicVars.soundEnabled = false;
            myOnSymbol.SetActive(false);
            myOffSymbol.SetActive(true);
            isOn = false;
        }
        else
        {
            PlayerPrefs.SetInt("soundEnabled", 1);
            publicVars.soundEnabled = true;
            myOnSymbol.SetActive(true);
            myOffSymbol.SetActive(false);
            isOn = true;
        }
    }

    public virtual void Main()
    {
    }
}
