// A plain stand-in for the Unity engine, written from the game's calls: time, input, settings,
// the console, the application and the attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Time {
		public static float time;
		public static float deltaTime = 1 / 60f;
		public static float timeScale = 1;
	}

	public enum KeyCode { Space, Return, C, E, F, Q, CapsLock, LeftShift }

	/// <summary>Reads what the host set before the frame; a key or button is down only on the frame
	/// it went down.</summary>
	public static class Input {
		public static Vector3 mousePosition { get { return Host.mousePosition; } }

		public static bool GetKey(KeyCode key) { return Host.keys.Contains(key); }

		public static bool GetKeyDown(KeyCode key) { return Host.keys.Contains(key) && !Host.lastKeys.Contains(key); }

		public static float GetAxis(string axisName) {
			float value;
			Host.axes.TryGetValue(axisName, out value);
			return value;
		}

		public static bool GetButton(string buttonName) { return Host.buttons.Contains(buttonName); }

		public static bool GetMouseButton(int button) { return Host.mouse.Contains(button); }

		public static bool GetMouseButtonDown(int button) { return Host.mouse.Contains(button) && !Host.lastMouse.Contains(button); }
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs {
		internal static Dictionary<string, int> prefs = new Dictionary<string, int>();

		public static void SetInt(string key, int value) { prefs[key] = value; }

		public static int GetInt(string key, int defaultValue) {
			int value;
			return prefs.TryGetValue(key, out value) ? value : defaultValue;
		}
	}

	public static class Screen {
		public static bool lockCursor;
		public static int width = 1280, height = 720;
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }

		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }

		public static void DrawRay(Vector3 start, Vector3 dir, Color color) {
		}
	}

	/// <summary>A load happens at the end of the frame; no scene is built.</summary>
	public static class Application {
		public static int loadedLevel { get; internal set; }

		public static void LoadLevel(int index) { Host.pendingLevel = index; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute {
		internal Type[] types;

		public RequireComponent(Type type, Type type2 = null) { types = new[] { type, type2 }; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute {
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute {
		public RangeAttribute(float min, float max) {
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName) {
		}
	}
}
