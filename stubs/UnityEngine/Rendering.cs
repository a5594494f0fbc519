// Stand-in for the Unity engine (not the engine itself): nothing is drawn. Renderers, materials,
// textures, cameras, text meshes and particle emitters keep the values the scripts set and read.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public enum RenderTextureFormat { ARGB32 }

	public enum RenderTextureReadWrite { sRGB }

	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth)
		{
			this.width = width;
			this.height = height;
		}

		public RenderTexture(int width, int height, int depth, RenderTextureFormat format, RenderTextureReadWrite readWrite)
			: this(width, height, depth)
		{
		}

		/// <summary>
		/// Nothing is drawn, so there is nothing to free.
		/// </summary>
		public void Release()
		{
		}
	}

	public class Material : Object
	{
		public Texture mainTexture;

		public Material(Material source)
		{
			mainTexture = source.mainTexture;
		}

		public Material(Texture mainTexture)
		{
			this.mainTexture = mainTexture;
		}
	}

	public class Renderer : Component
	{
		/// <summary>
		/// Set by the host: the size of the drawn box at a scale of 1.
		/// </summary>
		public Vector3 size;
		public Material material = new Material((Texture)null);

		/// <summary>
		/// A box of the renderer's size around the transform, scaled by its localScale.
		/// </summary>
		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.localScale;
				return new Bounds(transform.position, new Vector3(size.x * Mathf.Abs(s.x), size.y * Mathf.Abs(s.y), size.z * Mathf.Abs(s.z)));
			}
		}
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public RenderTexture targetTexture;

		/// <summary>
		/// The first enabled camera in the scene.
		/// </summary>
		public static Camera main
		{
			get
			{
				foreach (Object o in FindObjectsOfType(typeof(Camera)))
				{
					if (((Camera)o).enabled)
						return (Camera)o;
				}
				return null;
			}
		}

		public float aspect
		{
			get { return (float)Screen.width / Screen.height; }
		}

		/// <summary>
		/// For an orthographic camera: screen pixels to the world around the camera's position.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 p = transform.position;
			return new Vector3(p.x + (position.x / Screen.width * 2f - 1f) * orthographicSize * aspect,
			                   p.y + (position.y / Screen.height * 2f - 1f) * orthographicSize,
			                   p.z + position.z);
		}
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public struct Particle
	{
		public Vector3 position, velocity;
		public float size, energy;
		public Color color;
	}

	public class ParticleEmitter : Component
	{
		List<Particle> emitted = new List<Particle>();

		public void Emit(Vector3 pos, Vector3 velocity, float size, float energy, Color color)
		{
			emitted.Add(new Particle { position = pos, velocity = velocity, size = size, energy = energy, color = color });
		}

		public Particle[] particles
		{
			get { return emitted.ToArray(); }
			set { emitted = new List<Particle>(value); }
		}
	}
}
