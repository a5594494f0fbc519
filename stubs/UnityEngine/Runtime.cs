// Stand-in for the Unity engine (not the engine itself): Application, Time, Input, KeyCode, Screen,
// Debug, PlayerPrefs and the attributes the scripts carry.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Application
	{
		public static bool isEditor
		{
			get { return false; }
		}

		public static string loadedLevelName { get; internal set; }

		/// <summary>
		/// Inside a frame the load happens at its end: every object not kept by DontDestroyOnLoad is
		/// destroyed and the level's builder makes the new scene. Outside a frame it happens now.
		/// </summary>
		public static void LoadLevel(string name)
		{
			if (Host.inFrame)
				Host.pendingLevel = name;
			else
				Host.Load(name);
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale { get; set; } = 1f;
	}

	public enum KeyCode
	{
		None, Space, X, Y, Z, W, A, S, D, C, U, UpArrow, DownArrow, LeftArrow, RightArrow, F1, F3, F12
	}

	public static class Input
	{
		static HashSet<KeyCode> held = new HashSet<KeyCode>();
		static HashSet<KeyCode> heldBefore = new HashSet<KeyCode>();

		internal static void SetKeys(ICollection<KeyCode> keys)
		{
			heldBefore = held;
			held = new HashSet<KeyCode>(keys);
		}

		public static bool GetKey(KeyCode key)
		{
			return held.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return held.Contains(key) && !heldBefore.Contains(key);
		}
	}

	public static class Screen
	{
		public static int width
		{
			get { return 1280; }
		}

		public static int height
		{
			get { return 720; }
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue)
		{
			int value;
			return ints.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			ints[key] = value;
		}
	}

	public class ExecuteInEditMode : Attribute
	{
	}

	public class ImageEffectTransformsToLDR : Attribute
	{
	}

	public class HideInInspector : Attribute
	{
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}
}
