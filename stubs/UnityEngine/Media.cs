// Stand-in for the engine's sound, animation, rendering and asset types: records of what was played, no output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class AudioClip : Object { }

	public class AudioSource : Behaviour, ICloneHook
	{
		public AudioClip clip { get; set; }
		public float pitch { get; set; } = 1;
		public bool loop { get; set; }
		public float time { get; set; }
		public bool isPlaying { get; private set; }
		// Names of the clips this source played, in order.
		public List<string> played = new List<string>();
		public static readonly List<string> playedAtPoint = new List<string>();

		internal static void Reset() { playedAtPoint.Clear(); }
		void ICloneHook.AfterClone() { played = new List<string>(); }

		public void Play() { isPlaying = true; if (clip) played.Add(clip.name); }
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; time = 0; }
		public void PlayOneShot(AudioClip oneShot) { PlayOneShot(oneShot, 1); }
		public void PlayOneShot(AudioClip oneShot, float volume) { if (oneShot) played.Add(oneShot.name); }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { if (clip) playedAtPoint.Add(clip.name); }

		internal void Advance(float dt) { if (isPlaying) time += dt * pitch; }
	}

	public class AnimationClip : Object
	{
		public float length { get; set; } = 1;
	}

	public class AnimationState
	{
		public string name { get; internal set; }
		public float speed { get; set; } = 1;
		public float time { get; set; }
		internal AnimationClip clip;
	}

	public enum QueueMode { CompleteOthers = 0, PlayNow = 5 }

	public class Animation : Behaviour, IEnumerable, ICloneHook
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		List<string> queue = new List<string>();
		// The clip playing now, null when none; every clip started, in order.
		public string playing { get; private set; }
		public List<string> history = new List<string>();

		void ICloneHook.AfterClone()
		{
			states = states.Values.ToDictionary(s => s.name, s => new AnimationState { name = s.name, speed = s.speed, clip = s.clip });
			queue = new List<string>();
			history = new List<string>();
		}

		public AnimationClip clip { get; set; }
		public bool isPlaying { get { return playing != null; } }

		public void AddClip(AnimationClip newClip, string newName)
		{
			states[newName] = new AnimationState { name = newName, clip = newClip };
			if (clip == null) clip = newClip;
		}

		public AnimationState this[string name] { get { return states.TryGetValue(name, out AnimationState s) ? s : null; } }

		public IEnumerator GetEnumerator() { return states.Values.ToList().GetEnumerator(); }

		bool Known(string name)
		{
			if (name != null && states.ContainsKey(name)) return true;
			Debug.Log("The animation state " + name + " could not be played because it couldn't be found!");
			return false;
		}

		public bool Play()
		{
			if (clip == null) return false;
			string name = states.Values.FirstOrDefault(s => s.clip == clip)?.name ?? clip.name;
			return Play(name);
		}

		public bool Play(string animation)
		{
			if (!Known(animation)) return false;
			queue.Clear();
			playing = animation;
			states[animation].time = 0;
			history.Add(animation);
			return true;
		}

		public void Stop() { playing = null; queue.Clear(); }
		/// <summary>
		/// The fade length is ignored and the new clip replaces the old one at once, unlike Unity,
		/// which blends the two over fadeLength seconds.
		/// </summary>
		public void CrossFade(string animation) { Play(animation); }
		public void CrossFade(string animation, float fadeLength) { Play(animation); }
		public AnimationState CrossFadeQueued(string animation, float fadeLength) { return CrossFadeQueued(animation, fadeLength, QueueMode.CompleteOthers); }
		public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queueMode) { return PlayQueued(animation, queueMode); }

		public AnimationState PlayQueued(string animation, QueueMode queueMode)
		{
			if (!Known(animation)) return null;
			if (queueMode == QueueMode.PlayNow || playing == null) Play(animation);
			else queue.Add(animation);
			return states[animation];
		}

		// A clip that has run its length gives way to the next queued one.
		internal void Advance(float dt)
		{
			if (playing == null) return;
			AnimationState s = states[playing];
			s.time += dt * s.speed;
			if (s.time < (s.clip ? s.clip.length : 1)) return;
			if (queue.Count > 0) { string next = queue[0]; queue.RemoveAt(0); playing = next; states[next].time = 0; history.Add(next); }
			else playing = null;
		}
	}

	public class Texture : Object { }

	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	public class Texture2D : Texture
	{
		public int width { get; private set; }
		public int height { get; private set; }
		// The image bytes last loaded into it.
		public byte[] data { get; private set; }

		public Texture2D(int width, int height, TextureFormat format, bool mipmap) { this.width = width; this.height = height; }
		public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, true) { }

		public bool LoadImage(byte[] bytes)
		{
			data = bytes;
			// A PNG's size stands in its header.
			if (bytes != null && bytes.Length >= 24 && bytes[1] == 'P' && bytes[2] == 'N' && bytes[3] == 'G')
			{
				width = bytes[16] << 24 | bytes[17] << 16 | bytes[18] << 8 | bytes[19];
				height = bytes[20] << 24 | bytes[21] << 16 | bytes[22] << 8 | bytes[23];
			}
			// Returns true for any non-empty bytes, and only a PNG header changes the size, unlike
			// Unity, which decodes the image and returns false when it cannot.
			return bytes != null && bytes.Length > 0;
		}
	}

	public class Material : Object
	{
		public Texture mainTexture { get; set; }
	}

	public class Renderer : Component, ICloneHook
	{
		public Material material { get; set; } = new Material();
		void ICloneHook.AfterClone() { material = new Material { mainTexture = material.mainTexture }; }
	}

	public static class Resources
	{
		// The game's art is missing: a blank placeholder named after the last part of the path stands in.
		public static Object Load(string path)
		{
			// The result is never null, even for a path with no asset, unlike Unity, which gives
			// null then; it is a Texture2D whatever kind of asset was asked for.
			return new Texture2D(1, 1) { name = path.Substring(path.LastIndexOf('/') + 1) };
		}

		public static void UnloadUnusedAssets() { }
	}
}
