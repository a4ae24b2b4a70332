/*
 * Keeps background music going across scene loads, since DontDestroyOnLoad keeps this object
 * alive. Each frame it brings the AudioSource in line with publicVars: a changed songNum swaps the
 * clip, and musicEnabled starts or stops playback. After smoothPitch, the pitch eases to its
 * target over one second of real time.
 */
using UnityEngine;

public class Music : MonoBehaviour {


	public float currentMusicTime;
	public AudioSource myAudioSource;
	public AudioClip[] mySongs;
	/// <summary>
	/// Starts at 0, so a songNum of 0 needs no change, while any other valid value switches the
	/// clip on the first Update.
	/// </summary>
	private int mySongNum = 0;
	private bool isPlaying = false;
	public int myLevel;

	private bool smoothPitching = false;
	private float targetValue = 1f;
	private float startPitchAt;
	private float startPitchValue = 1f;
	
	void Start () {
		DontDestroyOnLoad(gameObject);
	}
	
	void Update () {
		currentMusicTime = audio.time;
		
		if(publicVars.songNum != mySongNum){

			changeMusic(publicVars.songNum);
		}

		if(publicVars.musicEnabled && !isPlaying){
			playMusic();
		}
		if(!publicVars.musicEnabled && isPlaying){
			stopMusic();
		}


		
		if(smoothPitching){
			// The Lerp factor is the real seconds elapsed, clamped to 0..1: half a second after
			// easing from pitch 1 toward 2, the pitch is 1.5.
			myAudioSource.pitch = Mathf.Lerp(startPitchValue,targetValue,myTimeScript.myRealTime - startPitchAt);
			if(myTimeScript.myRealTime - startPitchAt > 1){
				smoothPitching = false;
			}
		}
	}
	
	void OnLevelWasLoaded(int lvl){
		myLevel = lvl;
		
		audio.time = currentMusicTime;
		if(publicVars.musicEnabled && !isPlaying){
		playMusic();
		}
	}
	
	void playMusic(){
		isPlaying = true;
		if(publicVars.musicEnabled){
			myAudioSource.Play();
		}
	}
	
	void stopMusic(){
		isPlaying = false;
		myAudioSource.Stop();
	}
	
	void pitchMusic(float factor){
		myAudioSource.pitch = factor;
	}
	
	void smoothPitch(float factor){
		smoothPitching = true;
		targetValue = factor;
		startPitchAt = myTimeScript.myRealTime;
		startPitchValue = myAudioSource.pitch;
	}
	
	void changeMusic(int newMusic){
		// A songNum past the last song is undone.
		if(publicVars.songNum>=mySongs.Length){publicVars.songNum = mySongNum;return;}
		if(newMusic < mySongs.Length){
			myAudioSource.clip = mySongs[newMusic];
			mySongNum = newMusic;
			if(publicVars.musicEnabled){
			myAudioSource.Play();
			}
			PlayerPrefs.SetInt("oldSong",newMusic);
		}
	}
}
