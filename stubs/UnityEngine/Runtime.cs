// Stand-in for the Unity engine's runtime services (Time, Input, Debug, Application, Screen, Cursor,
// RenderSettings, Resources, yield instructions, inspector attributes), written for this project.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	[AttributeUsage (AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage (AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage (AttributeTargets.Field, AllowMultiple = true)]
	public sealed class HeaderAttribute : Attribute { public HeaderAttribute (string header) { } }
	[AttributeUsage (AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float Seconds;
		internal float Until;
		public WaitForSeconds (float seconds) { Seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
		public bool allowSceneActivation = true;
	}

	public static class Time
	{
		static float delta;
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		/// <summary>
		/// Inside a fixed update this gives fixedDeltaTime times timeScale, whereas Unity gives the
		/// unscaled fixedDeltaTime there and lets timeScale change how often fixed updates run.
		/// </summary>
		public static float deltaTime { get { return Engine.InFixedUpdate ? fixedDeltaTime * timeScale : delta * timeScale; } }
		public static float unscaledDeltaTime { get { return delta; } }
		/// <summary>
		/// Only Reset sets fixedTime, so it stays 0, while Unity advances it with each fixed step.
		/// </summary>
		public static float fixedTime { get; private set; }
		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		public static int frameCount { get; private set; }

		internal static void BeginFrame (float frame)
		{
			delta = frame;
			time += frame * timeScale;
			unscaledTime += frame;
			frameCount++;
		}
		internal static void Reset ()
		{
			delta = 0f; timeScale = 1f; fixedDeltaTime = 0.02f; time = unscaledTime = fixedTime = 0f; frameCount = 0;
		}
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, Minus = 45, Equals = 61,
		A = 97, D = 100, E = 101, Q = 113, S = 115, W = 119,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
		Mouse0 = 323, Mouse1 = 324, Mouse2 = 325,
	}

	/// <summary>The old input manager: the host sets axes, buttons, keys and the mouse; a button's or key's
	/// down and up are seen only in the frame after it changed.</summary>
	public static class Input
	{
		static readonly Dictionary<string, float> axes = new Dictionary<string, float> ();
		static readonly HashSet<string> buttons = new HashSet<string> (), lastButtons = new HashSet<string> ();
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode> (), lastKeys = new HashSet<KeyCode> ();
		public static Vector3 mousePosition;

		public static void SetAxis (string name, float value) { axes[name] = value; }
		public static void SetButton (string name, bool down) { if (down) buttons.Add (name); else buttons.Remove (name); }
		public static void SetKey (KeyCode key, bool down) { if (down) keys.Add (key); else keys.Remove (key); }

		/// <summary>
		/// A value set with SetAxis comes back as is, with none of Unity's smoothing; an axis never
		/// set gives 1 while a button of that name is held and 0 otherwise, where Unity throws for
		/// an axis it does not know.
		/// </summary>
		public static float GetAxis (string axisName) { return axes.TryGetValue (axisName, out float v) ? v : buttons.Contains (axisName) ? 1f : 0f; }
		public static bool GetButton (string buttonName) { return buttons.Contains (buttonName); }
		public static bool GetButtonDown (string buttonName) { return buttons.Contains (buttonName) && !lastButtons.Contains (buttonName); }
		public static bool GetKey (KeyCode key) { return keys.Contains (key); }
		public static bool GetKeyDown (KeyCode key) { return keys.Contains (key) && !lastKeys.Contains (key); }
		public static bool GetKeyUp (KeyCode key) { return !keys.Contains (key) && lastKeys.Contains (key); }
		public static bool GetMouseButtonDown (int button) { return GetKeyDown (KeyCode.Mouse0 + button); }
		public static void ResetInputAxes () { axes.Clear (); buttons.Clear (); keys.Clear (); }

		internal static void EndFrame ()
		{
			lastButtons.Clear (); lastButtons.UnionWith (buttons);
			lastKeys.Clear (); lastKeys.UnionWith (keys);
		}
		internal static void Reset () { ResetInputAxes (); EndFrame (); mousePosition = Vector3.zero; }
	}

	public static class Debug
	{
		/// <summary>Where log lines go; the host may replace it.</summary>
		public static Action<string> Output = s => Console.Error.WriteLine (s);
		public static void Log (object message) { Output ("" + message); }
		public static void LogWarning (object message) { Output ("Warning: " + message); }
		public static void LogError (object message) { Output ("Error: " + message); }
	}

	public static class Application
	{
		static string dataPath = Path.Combine (Path.GetTempPath (), "game-data");
		/// <summary>The folder save files go to; the host sets it.</summary>
		public static string persistentDataPath
		{
			get { Directory.CreateDirectory (dataPath); return dataPath; }
			set { dataPath = value; }
		}
		/// <summary>
		/// Always true here, while in Unity it is false in the editor outside play mode;
		/// isLoadingLevel below is likewise fixed at false.
		/// </summary>
		public static bool isPlaying { get { return true; } }
		public static bool isQuitting;
		public static void Quit () { isQuitting = true; }
		public static bool isLoadingLevel { get { return false; } }
		public static int loadedLevel { get { return Engine.ActiveScene; } }
		public static string loadedLevelName { get { return Engine.SceneName (Engine.ActiveScene); } }
		public static void LoadLevel (string name) { SceneManagement.SceneManager.LoadScene (name); }
		public static AsyncOperation LoadLevelAsync (int index) { return SceneManagement.SceneManager.LoadSceneAsync (index); }
		public static AsyncOperation LoadLevelAsync (string name) { return SceneManagement.SceneManager.LoadSceneAsync (name); }
	}

	public struct Resolution
	{
		public int width, height, refreshRate;
		public override string ToString () { return width + " x " + height + " @ " + refreshRate + "Hz"; }
	}

	public static class Screen
	{
		public static int width = 1280, height = 720;
		public static bool fullScreen;
		public static Resolution[] resolutions = {
			new Resolution { width = 1280, height = 720, refreshRate = 60 },
			new Resolution { width = 1920, height = 1080, refreshRate = 60 },
		};
		public static void SetResolution (int w, int h, bool full) { width = w; height = h; fullScreen = full; }
	}

	public enum CursorLockMode { None, Locked, Confined }
	public static class Cursor
	{
		public static CursorLockMode lockState;
		public static bool visible = true;
	}

	public static class RenderSettings
	{
		public static Color fogColor = Color.gray;
		public static float fogDensity = 0.01f, fogEndDistance = 300f;
		public static Material skybox;
	}

	/// <summary>Assets by path: there are none here, so each load gives a blank placeholder of the asked type.</summary>
	public static class Resources
	{
		public static Object Load (string path) { return Load (path, typeof (Object)); }
		public static Object Load (string path, Type systemTypeInstance)
		{
			Type t = systemTypeInstance == typeof (Object) ? typeof (Material) : systemTypeInstance;
			// Never null: any path gives a new object, and a plain Object request gives a
			// Material, unlike Unity, which returns null when no asset is at the path.
			Object o = t == typeof (GameObject) ? Engine.Prefab (new GameObject (path)) : (Object)Activator.CreateInstance (t, true);
			o.name = path;
			return o;
		}
	}
}
