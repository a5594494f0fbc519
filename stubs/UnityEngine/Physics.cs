// Stand-in for the Unity engine (not the engine itself): box colliders and the two physics queries
// the scripts make, worked out in the x-y plane.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		/// <summary>
		/// Set by the host: the box, centred on the transform.
		/// </summary>
		public Vector3 size;

		internal static List<Collider> Live()
		{
			List<Collider> live = new List<Collider>();
			foreach (Object o in FindObjectsOfType(typeof(Collider)))
			{
				if (((Collider)o).enabled)
					live.Add((Collider)o);
			}
			return live;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;
	}

	public struct LayerMask
	{
		static List<string> names = new List<string>();
		int mask;

		public static implicit operator int(LayerMask m)
		{
			return m.mask;
		}

		public static implicit operator LayerMask(int m)
		{
			return new LayerMask { mask = m };
		}

		/// <summary>
		/// Layers are numbered from 8 on, in the order their names are first asked for.
		/// </summary>
		public static int NameToLayer(string layerName)
		{
			if (!names.Contains(layerName))
				names.Add(layerName);
			return 8 + names.IndexOf(layerName);
		}
	}

	public static class Physics
	{
		/// <summary>
		/// The nearest enabled collider on a layer in the mask that the ray meets within the
		/// distance; colliders that hold the origin, edge included, are skipped.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			float nearest = distance;
			bool found = false;
			Vector3 d = direction.normalized;
			foreach (Collider c in Collider.Live())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0)
					continue;
				Vector3 centre = c.transform.position;
				float hx = c.size.x / 2f, hy = c.size.y / 2f;
				// The edge counts as inside, with room for rounding.
				if (Mathf.Abs(origin.x - centre.x) <= hx + 1E-04f && Mathf.Abs(origin.y - centre.y) <= hy + 1E-04f)
					continue;
				float enter = 0f, leave = float.MaxValue;
				if (!Slab(origin.x, d.x, centre.x - hx, centre.x + hx, ref enter, ref leave)
				    || !Slab(origin.y, d.y, centre.y - hy, centre.y + hy, ref enter, ref leave))
					continue;
				if (enter <= nearest)
				{
					nearest = enter;
					found = true;
					hitInfo.point = new Vector3(origin.x + d.x * enter, origin.y + d.y * enter, origin.z);
					hitInfo.collider = c;
				}
			}
			return found;
		}

		// Narrows [enter, leave] to where the ray is between min and max on one axis.
		static bool Slab(float origin, float d, float min, float max, ref float enter, ref float leave)
		{
			if (d == 0f)
				return origin >= min && origin <= max;
			float a = (min - origin) / d, b = (max - origin) / d;
			if (a > b)
			{
				float swap = a;
				a = b;
				b = swap;
			}
			if (a > enter)
				enter = a;
			if (b < leave)
				leave = b;
			return enter <= leave;
		}

		/// <summary>
		/// Whether any enabled collider lies within the radius of the position.
		/// </summary>
		public static bool CheckSphere(Vector3 position, float radius)
		{
			foreach (Collider c in Collider.Live())
			{
				Vector3 centre = c.transform.position;
				float dx = Mathf.Clamp(Mathf.Abs(position.x - centre.x) - c.size.x / 2f, 0f, float.MaxValue);
				float dy = Mathf.Clamp(Mathf.Abs(position.y - centre.y) - c.size.y / 2f, 0f, float.MaxValue);
				if (dx * dx + dy * dy <= radius * radius)
					return true;
			}
			return false;
		}
	}
}
