// Stand-in for the Unity engine (not the engine itself): the player loop. The host program (example/)
// registers a builder per scene, starts one, and runs frames with the keys held; this keeps the scene,
// sends the messages (Awake, Start, Update, LateUpdate), and carries out destroys and scene loads.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public const float step = 1f / 60f;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		internal static List<Component> awaiting = new List<Component>();
		internal static bool loading;
		internal static bool inFrame;
		internal static string pendingLevel;
		static Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static Dictionary<KeyValuePair<Type, string>, MethodInfo> messages = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

		public static void AddLevel(string name, Action builder)
		{
			builders[name] = builder;
		}

		/// <summary>
		/// Clears everything, kept objects too, sets time back to its start and loads the level.
		/// </summary>
		public static void Start(string level)
		{
			foreach (GameObject go in objects.ToArray())
				go.kept = false;
			destroys.Clear();
			pendingLevel = null;
			Time.time = 0f;
			Time.timeScale = 1f;
			Input.SetKeys(new KeyCode[0]);
			Load(level);
		}

		/// <summary>
		/// A GameObject outside the scene: it gets no messages and is not found until instantiated.
		/// </summary>
		public static GameObject Prefab(string name)
		{
			GameObject go = new GameObject(name);
			objects.Remove(go);
			return go;
		}

		/// <summary>
		/// One frame of Host.step seconds: pending Starts, Updates, LateUpdates, due destroys, then a
		/// scene load if one was asked for.
		/// </summary>
		public static void RunFrame(ICollection<KeyCode> keys)
		{
			inFrame = true;
			Input.SetKeys(keys);
			Time.deltaTime = step * Time.timeScale;
			Time.time += Time.deltaTime;
			List<MonoBehaviour> live = Live();
			foreach (MonoBehaviour b in live)
			{
				if (!b.started && IsLive(b))
				{
					b.started = true;
					Send(b, "Start");
				}
			}
			foreach (string message in new[] { "Update", "LateUpdate" })
			{
				foreach (MonoBehaviour b in live)
				{
					if (b.started && IsLive(b))
						Send(b, message);
				}
			}
			foreach (KeyValuePair<Object, float> d in destroys.ToArray())
			{
				if (d.Value <= Time.time)
				{
					destroys.Remove(d);
					DestroyNow(d.Key);
				}
			}
			inFrame = false;
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				Load(level);
			}
		}

		/// <summary>
		/// Destroys every object not kept by DontDestroyOnLoad, then builds the level.
		/// </summary>
		internal static void Load(string level)
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.kept)
					DestroyNow(go);
			}
			Application.loadedLevelName = level;
			loading = true;
			builders[level]();
			loading = false;
			List<Component> wake = new List<Component>(awaiting);
			awaiting.Clear();
			foreach (Component c in wake)
				Send(c, "Awake");
		}

		static List<MonoBehaviour> Live()
		{
			List<MonoBehaviour> live = new List<MonoBehaviour>();
			foreach (GameObject go in objects)
			{
				foreach (Component c in go.components)
				{
					if (c is MonoBehaviour)
						live.Add((MonoBehaviour)c);
				}
			}
			return live;
		}

		static bool IsLive(MonoBehaviour b)
		{
			return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed)
				return;
			obj.destroyed = true;
			GameObject go = obj as GameObject;
			if ((object)go == null)
			{
				((Component)obj).gameObject.components.Remove((Component)obj);
				return;
			}
			objects.Remove(go);
			foreach (Component c in go.components)
				c.destroyed = true;
			foreach (GameObject child in objects.ToArray())
			{
				if ((object)child.transform.parent != null && ReferenceEquals(child.transform.parent.gameObject, go))
					DestroyNow(child);
			}
		}

		/// <summary>
		/// Calls the named message on the component's class or its nearest base that declares it,
		/// private ones too.
		/// </summary>
		internal static void Send(Component c, string message)
		{
			if (!(c is MonoBehaviour))
				return;
			KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(c.GetType(), message);
			MethodInfo method;
			if (!messages.TryGetValue(key, out method))
			{
				for (Type t = c.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
					method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				messages[key] = method;
			}
			if (method != null)
			{
				// As in the engine, a script's exception is logged and the frame goes on.
				try
				{
					method.Invoke(c, null);
				}
				catch (TargetInvocationException e)
				{
					Debug.LogError(e.InnerException);
				}
			}
		}
	}
}
