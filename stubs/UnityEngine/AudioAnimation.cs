// Stand-in for the Unity engine's audio and animation, written for this project: no sound is played and
// nothing is animated; sources, mixers and animators keep the state the game sets and reads.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length = 1f;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, time;
		public bool loop;
		bool playing;
		/// <summary>Every clip started on this source, newest last, for the host to see what was heard.</summary>
		public readonly List<AudioClip> Played = new List<AudioClip> ();
		public bool isPlaying { get { return playing && enabled; } }
		public void Play () { playing = clip != null; time = 0f; if (clip != null) Played.Add (clip); }
		public void PlayScheduled (double time) { Play (); }
		public void PlayOneShot (AudioClip c) { if (c != null) Played.Add (c); }
		public void Stop () { playing = false; }
	}

	public static class AudioSettings
	{
		public static double dspTime { get { return Time.unscaledTime; } }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
	}

	/// <summary>Keeps its current state and parameters; a state lasts StateLength seconds of play time.</summary>
	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object> ();
		public float speed = 1f;
		public bool logWarnings = true;
		public float StateLength = 1f;
		string state = "";
		float stateStart;
		/// <summary>Every state played, newest last.</summary>
		public readonly List<string> History = new List<string> ();

		public string CurrentState { get { return state; } }
		public void Play (string stateName) { Play (stateName, -1, 0f); }
		public void Play (string stateName, int layer, float normalizedTime)
		{
			state = stateName;
			stateStart = Time.time - normalizedTime * StateLength;
			History.Add (stateName);
		}
		public void CrossFade (string stateName, float transitionDuration) { Play (stateName); }
		T Get<T> (string n) { return parameters.TryGetValue (n, out object v) && v is T t ? t : default (T); }
		public void SetFloat (string n, float value) { parameters[n] = value; }
		public void SetBool (string n, bool value) { parameters[n] = value; }
		public bool GetBool (string n) { return Get<bool> (n); }
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixer : Object
	{
		readonly Dictionary<string, float> values = new Dictionary<string, float> ();
		public bool SetFloat (string n, float value) { values[n] = value; return true; }
		public bool GetFloat (string n, out float value) { return values.TryGetValue (n, out value); }
	}
}
