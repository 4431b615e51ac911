// Stand-in for the Unity engine's audio and animation, written for this project: no sound is played and
// nothing is animated; sources, mixers and animators keep the state the game sets and reads.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length = 1f;
		public int frequency = 44100, samples = 44100;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f, time, spatialBlend, minDistance = 1f, maxDistance = 500f;
		public bool loop, mute, playOnAwake = true;
		public Audio.AudioMixerGroup outputAudioMixerGroup;
		bool playing;
		/// <summary>Every clip started on this source, newest last, for the host to see what was heard.</summary>
		public readonly List<AudioClip> Played = new List<AudioClip> ();
		public bool isPlaying { get { return playing && enabled; } }
		public void Play () { playing = clip != null; time = 0f; if (clip != null) Played.Add (clip); }
		public void Play (ulong delay) { Play (); }
		public void PlayDelayed (float delay) { Play (); }
		public void PlayScheduled (double time) { Play (); }
		public void PlayOneShot (AudioClip c) { if (c != null) Played.Add (c); }
		public void PlayOneShot (AudioClip c, float volumeScale) { PlayOneShot (c); }
		public void Stop () { playing = false; }
		public void Pause () { playing = false; }
		public void UnPause () { playing = clip != null; }
		public static void PlayClipAtPoint (AudioClip c, Vector3 position) { }
		public static void PlayClipAtPoint (AudioClip c, Vector3 position, float volume) { }
	}

	public static class AudioSettings
	{
		public static double dspTime { get { return Time.unscaledTime; } }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
		public static bool pause;
	}

	public struct AnimatorStateInfo
	{
		internal string Name;
		internal float Time, Length;
		public bool IsName (string name) { return Name == name; }
		public int shortNameHash { get { return Animator.StringToHash (Name ?? ""); } }
		public int fullPathHash { get { return shortNameHash; } }
		public float normalizedTime { get { return Length <= 0f ? 0f : Time / Length; } }
		public float length { get { return Length; } }
	}

	public class RuntimeAnimatorController : Object { }

	/// <summary>Keeps its current state and parameters; a state lasts StateLength seconds of play time.</summary>
	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object> ();
		public RuntimeAnimatorController runtimeAnimatorController;
		public float speed = 1f;
		public bool applyRootMotion, logWarnings = true;
		public float StateLength = 1f;
		string state = "";
		float stateStart;
		/// <summary>Every state played, newest last.</summary>
		public readonly List<string> History = new List<string> ();

		public static int StringToHash (string name) { return name.GetHashCode (); }
		public string CurrentState { get { return state; } }
		public void Play (string stateName) { Play (stateName, -1, 0f); }
		public void Play (string stateName, int layer) { Play (stateName, layer, 0f); }
		public void Play (string stateName, int layer, float normalizedTime)
		{
			state = stateName;
			stateStart = Time.time - normalizedTime * StateLength;
			History.Add (stateName);
		}
		public void CrossFade (string stateName, float transitionDuration) { Play (stateName); }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo (int layerIndex)
		{
			return new AnimatorStateInfo { Name = state, Time = (Time.time - stateStart) * speed, Length = StateLength };
		}
		T Get<T> (string n) { return parameters.TryGetValue (n, out object v) && v is T t ? t : default (T); }
		public void SetFloat (string n, float value) { parameters[n] = value; }
		public void SetFloat (string n, float value, float dampTime, float deltaTime) { parameters[n] = value; }
		public float GetFloat (string n) { return Get<float> (n); }
		public void SetBool (string n, bool value) { parameters[n] = value; }
		public bool GetBool (string n) { return Get<bool> (n); }
		public void SetInteger (string n, int value) { parameters[n] = value; }
		public int GetInteger (string n) { return Get<int> (n); }
		public void SetTrigger (string n) { parameters[n] = true; }
		public void ResetTrigger (string n) { parameters[n] = false; }
	}

	public class Animation : Behaviour
	{
		public bool isPlaying { get; private set; }
		public bool Play () { isPlaying = true; return true; }
		public bool Play (string name) { isPlaying = true; return true; }
		public void Stop () { isPlaying = false; }
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixerGroup : Object { public AudioMixer audioMixer; }

	public class AudioMixer : Object
	{
		readonly Dictionary<string, float> values = new Dictionary<string, float> ();
		public bool SetFloat (string n, float value) { values[n] = value; return true; }
		public bool GetFloat (string n, out float value) { return values.TryGetValue (n, out value); }
		public bool ClearFloat (string n) { return values.Remove (n); }
	}
}
