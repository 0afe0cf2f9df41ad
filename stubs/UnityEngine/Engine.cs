// Stand-in for the Unity engine's services (UnityEngine): Time, Input, Screen, Cursor,
// Application, PlayerPrefs and Debug, plus the host API that does Unity's part here: it builds a
// scene, steps frames, gives input and reads back what was drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum RuntimePlatform { WindowsEditor, WindowsPlayer, OSXEditor, OSXPlayer, LinuxEditor, LinuxPlayer, IPhonePlayer, Android, WebGLPlayer }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum LogType { Error, Assert, Warning, Log, Exception }

	public enum KeyCode
	{
		None, Backspace, Tab, Return, Escape, Space, Comma, Pause, LeftShift, RightShift,
		UpArrow, DownArrow, RightArrow, LeftArrow,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Time
	{
		internal static float s_Time, s_FixedTime, s_DeltaTime;
		internal static bool s_InFixedStep;

		public static float fixedDeltaTime = 0.02f;
		public static int frameCount { get; internal set; }
		public static float time { get { return s_InFixedStep ? s_FixedTime : s_Time; } }
		public static float deltaTime { get { return s_InFixedStep ? fixedDeltaTime : s_DeltaTime; } }
	}

	public static class Screen
	{
		public static int width { get; internal set; }
		public static int height { get; internal set; }
	}

	public static class Cursor
	{
		public static bool visible = true;
	}

	public static class Input
	{
		internal static readonly HashSet<string> s_Held = new HashSet<string>();
		internal static readonly HashSet<string> s_Down = new HashSet<string>();
		internal static readonly HashSet<string> s_Up = new HashSet<string>();
		internal static readonly HashSet<int> s_MouseDown = new HashSet<int>();
		internal static float s_MouseX, s_MouseY;
		internal static Touch[] s_Touches = new Touch[0];

		public static Vector3 mousePosition { get; internal set; }
		public static Touch[] touches { get { return s_Touches; } }

		internal static string Name(KeyCode key)
		{
			switch (key)
			{
				case KeyCode.Space: return "space";
				case KeyCode.Comma: return ",";
				case KeyCode.LeftShift: return "left shift";
				case KeyCode.RightShift: return "right shift";
				case KeyCode.UpArrow: return "up";
				case KeyCode.DownArrow: return "down";
				case KeyCode.RightArrow: return "right";
				case KeyCode.LeftArrow: return "left";
			}
			string n = key.ToString();
			return n.StartsWith("Alpha") ? n.Substring(5) : n.ToLowerInvariant();
		}

		public static bool GetKey(string name) { return s_Held.Contains(name); }
		public static bool GetKeyDown(string name) { return s_Down.Contains(name); }
		public static bool GetKeyUp(string name) { return s_Up.Contains(name); }
		public static bool GetKey(KeyCode key) { return GetKey(Name(key)); }
		public static bool GetKeyDown(KeyCode key) { return GetKeyDown(Name(key)); }
		public static bool GetKeyUp(KeyCode key) { return GetKeyUp(Name(key)); }
		public static bool GetMouseButtonDown(int button) { return s_MouseDown.Contains(button); }

		public static float GetAxis(string axisName)
		{
			switch (axisName)
			{
				// Held keys move these axes straight to -1, 0 or 1 here. Unity's keyboard axes, by
				// default, ramp toward those values over several frames and ease back to 0 after
				// release.
				case "Horizontal": return Pair("right", "d") - Pair("left", "a");
				case "Vertical": return Pair("up", "w") - Pair("down", "s");
				case "Mouse X": return s_MouseX;
				case "Mouse Y": return s_MouseY;
			}
			throw new ArgumentException("Input Axis " + axisName + " is not setup.");
		}

		static float Pair(string a, string b) { return GetKey(a) || GetKey(b) ? 1f : 0f; }

		internal static void EndFrame()
		{
			s_Down.Clear();
			s_Up.Clear();
			s_MouseDown.Clear();
			s_MouseX = s_MouseY = 0f;
			s_Touches = new Touch[0];
		}
	}

	public static class Application
	{
		internal static int s_LevelToLoad = -1;
		internal static readonly Dictionary<int, Action> s_Levels = new Dictionary<int, Action>();

		public static RuntimePlatform platform { get; internal set; }
		public static int loadedLevel { get; internal set; }

		// The level loads at the end of the frame: the scene is emptied and its builder runs again.
		public static void LoadLevel(int index)
		{
			if (!s_Levels.ContainsKey(index)) { Debug.LogError("Level " + index + " couldn't be loaded because it is not registered"); return; }
			s_LevelToLoad = index;
		}

		internal static void Load()
		{
			int index = s_LevelToLoad;
			s_LevelToLoad = -1;
			Scene.Empty();
			loadedLevel = index;
			s_Levels[index]();
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in this dictionary while the process runs. Unity's PlayerPrefs keep
		/// them on disk between runs.
		/// </summary>
		internal static readonly Dictionary<string, int> s_Ints = new Dictionary<string, int>();

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { int v; return s_Ints.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { s_Ints[key] = value; }
		public static void DeleteAll() { s_Ints.Clear(); }
	}

	public static class Debug
	{
		public static void Log(object message) { Host.Write(LogType.Log, message); }
		public static void LogWarning(object message) { Host.Write(LogType.Warning, message); }
		public static void LogError(object message) { Host.Write(LogType.Error, message); }
		/// <summary>
		/// Only the exception's type name and message reach the log here. Unity's log also carries
		/// the stack trace.
		/// </summary>
		public static void LogException(Exception exception) { Host.Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message); }
		/// <summary>
		/// Both overloads do nothing here. Unity draws the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	/// <summary>
	/// The host's side of the stand-in: what Unity's editor and player do around the scripts.
	/// </summary>
	public static class Host
	{
		public struct LogEntry
		{
			public LogType type;
			public string message;
			public override string ToString() { return type + ": " + message; }
		}

		public static readonly List<LogEntry> Logs = new List<LogEntry>();
		public static bool EchoLogs;

		/// <summary>What the last frame's OnGUI calls drew.</summary>
		public static IReadOnlyList<GUI.Record> GuiRecords { get { return GUI.s_Records; } }

		/// <summary>What the last editor pass drew with Gizmos.</summary>
		public static IReadOnlyList<Gizmos.Record> GizmoRecords { get { return Gizmos.s_Records; } }

		internal static void Write(LogType type, object message)
		{
			Logs.Add(new LogEntry { type = type, message = message == null ? "Null" : message.ToString() });
			if (EchoLogs) Console.WriteLine(Logs[Logs.Count - 1]);
		}

		/// <summary>Destroys everything, prefabs too, and resets time, input, prefs and logs.</summary>
		public static void Reset()
		{
			foreach (GameObject g in Scene.s_Objects.ToList()) { g.m_Destroyed = true; g.m_Components.ForEach(c => c.m_Destroyed = true); }
			Scene.s_Objects.Clear();
			Scene.s_ToDestroy.Clear();
			Scene.s_DestroyAt.Clear();
			Time.s_Time = Time.s_FixedTime = Time.s_DeltaTime = 0f;
			Time.frameCount = 0;
			Time.fixedDeltaTime = 0.02f;
			Input.s_Held.Clear();
			Input.EndFrame();
			Input.mousePosition = Vector3.zero;
			Application.s_Levels.Clear();
			Application.s_LevelToLoad = -1;
			Application.loadedLevel = 0;
			Application.platform = RuntimePlatform.LinuxPlayer;
			Screen.width = 1024;
			Screen.height = 768;
			Cursor.visible = true;
			PlayerPrefs.DeleteAll();
			Physics.Reset();
			GUI.skin = null;
			GUI.s_Records.Clear();
			Gizmos.s_Records.Clear();
			Logs.Clear();
			Random.InitState(1);
		}

		/// <summary>Makes an object outside the scene: no updates, not found, only copied by Instantiate.</summary>
		public static GameObject Prefab(string name)
		{
			GameObject go = new GameObject(name);
			go.m_Prefab = true;
			return go;
		}

		/// <summary>Runs one frame of the given length.</summary>
		public static void Step(float deltaTime) { Scene.Frame(deltaTime); }

		/// <summary>Runs frames of the given length for the given seconds.</summary>
		public static void Run(float seconds, float deltaTime = 0.02f)
		{
			int frames = (int)Math.Round(seconds / deltaTime);
			for (int i = 0; i < frames; i++) Step(deltaTime);
		}

		public static void Press(string key) { if (Input.s_Held.Add(key)) Input.s_Down.Add(key); }
		public static void Release(string key) { if (Input.s_Held.Remove(key)) Input.s_Up.Add(key); }
		public static void Press(KeyCode key) { Press(Input.Name(key)); }
		public static void Release(KeyCode key) { Release(Input.Name(key)); }

		public static void SetMouse(Vector3 position, float deltaX = 0f, float deltaY = 0f)
		{
			Input.mousePosition = position;
			Input.s_MouseX = deltaX;
			Input.s_MouseY = deltaY;
		}

		public static void ClickMouse(int button) { Input.s_MouseDown.Add(button); }

		/// <summary>Touches for the coming frame; the first one moves the mouse, as Unity simulates it.</summary>
		public static void SetTouches(params Touch[] touches)
		{
			Input.s_Touches = touches;
			if (touches.Length > 0) Input.mousePosition = touches[0].position;
		}

		public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }
		public static void SetPlatform(RuntimePlatform platform) { Application.platform = platform; }

		/// <summary>Registers the builder that makes a level's scene when it is loaded.</summary>
		public static void RegisterLevel(int index, Action builder)
		{
			Application.s_Levels[index] = builder;
		}

		/// <summary>The editor's pass that calls OnDrawGizmos on the scene's scripts.</summary>
		public static void DrawGizmos()
		{
			Gizmos.s_Records.Clear();
			foreach (MonoBehaviour b in Scene.LiveComponents.OfType<MonoBehaviour>().Where(b => b.m_Enabled)) b.Call("OnDrawGizmos");
		}
	}
}
