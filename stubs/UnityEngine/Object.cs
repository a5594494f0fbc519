// Stand-in for the Unity engine (not the engine itself): the base of every engine object, with
// Instantiate, Destroy, DontDestroyOnLoad and FindObjectsOfType over the scene that Host keeps.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool destroyed;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		// A destroyed object compares equal to null, as in the engine.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Copies the original's GameObject with all its components and their field values into the
		/// scene; fields that point at the original's own object or components point at the copy's.
		/// Returns the copy of what was passed.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.layer = source.layer;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.position = position;
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			copies[source] = copy;
			copies[source.transform] = copy.transform;
			List<Component> added = new List<Component>();
			foreach (Component c in source.components)
			{
				if (c is Transform)
					continue;
				Component clone = (Component)c.MemberwiseClone();
				clone.gameObject = copy;
				clone.started = false;
				Renderer r = clone as Renderer;
				if (r != null)
					r.material = new Material(r.material);
				copy.components.Add(clone);
				copies[c] = clone;
				added.Add(clone);
			}
			foreach (Component clone in added)
			{
				for (Type t = clone.GetType(); t != typeof(Component); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						Object value = f.GetValue(clone) as Object;
						if ((object)value != null && copies.ContainsKey(value))
							f.SetValue(clone, copies[value]);
					}
				}
			}
			copy.SetActive(source.activeSelf);
			foreach (Component clone in added)
				Host.Send(clone, "Awake");
			return copies[original];
		}

		/// <summary>
		/// Takes effect at the end of the frame.
		/// </summary>
		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		/// <summary>
		/// Takes effect at the end of the first frame whose game time reaches t seconds from now.
		/// </summary>
		public static void Destroy(Object obj, float t)
		{
			Host.destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.kept = true;
		}

		/// <summary>
		/// Components of the given type or its subclasses on active scene objects.
		/// </summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Host.objects)
			{
				if (!go.activeInHierarchy)
					continue;
				foreach (Component c in go.components)
				{
					if (type.IsInstanceOfType(c))
						found.Add(c);
				}
			}
			return found.ToArray();
		}
	}
}
