/*
 * Reinitialises shared game state on Awake and on each resume from pause, and unloads unused
 * assets on Start. Two Escape releases within one second of real time quit the application.
 */
using System;
using UnityEngine;
[Serializable]
public class startScript : MonoBehaviour
{
	private float lastQuitPress;

	public GameObject myAdBannerManager;

	public virtual void Awake()
	{
		reInit();
	}

	public virtual void reInit()
	{
		publicVars.initGame();
	}

	public virtual void OnApplicationQuit()
	{
	}

	public virtual void OnApplicationPause(bool isPaused)
	{
		if (!isPaused)
		{
			reInit();
		}
	}

	public virtual void Start()
	{
		Resources.UnloadUnusedAssets();
	}

	public virtual void Update()
	{
		if (!Input.GetKeyUp(KeyCode.Escape))
		{
			return;
		}
		// For example, a release at 10.0 stores 10. A second release at 10.6 is below 11, so the
		// application quits.
		if (!(myTimeScript.myRealTime >= lastQuitPress + 1))
		{
			Application.Quit();
		}
		lastQuitPress = myTimeScript.myRealTime;
	}
}
