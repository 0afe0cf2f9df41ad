// Stand-in for the Unity engine's camera, immediate-mode GUI, gizmos and the plain components the
// scripts use (UnityEngine): renderers and materials, audio, animator, lights, particles, terrain,
// network view and the legacy GUIText and GUITexture. Nothing is rendered or heard: the camera
// projects, and GUI, Gizmos and AudioSource record what they were asked to draw or play.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }
	}

	public class GUISkin : Object { }
	public class AudioClip : Object
	{
		public float length;
	}

	public class Material : Object
	{
		readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();
		readonly Dictionary<string, Vector2> m_Offsets = new Dictionary<string, Vector2>();
		public Color color = Color.white;

		public void SetFloat(string name, float value) { m_Floats[name] = value; }
		public float GetFloat(string name) { float v; return m_Floats.TryGetValue(name, out v) ? v : 0f; }
		public void SetTextureOffset(string name, Vector2 offset) { m_Offsets[name] = offset; }
		public Vector2 GetTextureOffset(string name) { Vector2 v; return m_Offsets.TryGetValue(name, out v) ? v : Vector2.zero; }

		internal Renderer m_Owner;

		internal Material CopyFor(Renderer owner)
		{
			Material copy = new Material { name = name, color = color, m_Owner = owner };
			foreach (KeyValuePair<string, float> f in m_Floats) copy.m_Floats[f.Key] = f.Value;
			foreach (KeyValuePair<string, Vector2> o in m_Offsets) copy.m_Offsets[o.Key] = o.Value;
			return copy;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material[] m_Materials;

		// Reading them gives this renderer its own copies, as in Unity: a clone and its prefab, or
		// two clones, never share a material that a script reached this way.
		public Material[] materials
		{
			get
			{
				if (m_Materials == null) m_Materials = new[] { new Material { m_Owner = this } };
				for (int i = 0; i < m_Materials.Length; i++)
				{
					if (!ReferenceEquals(m_Materials[i].m_Owner, this)) m_Materials[i] = m_Materials[i].CopyFor(this);
				}
				return m_Materials;
			}
			set { m_Materials = value; }
		}

		public Material material { get { return materials[0]; } set { materials[0] = value; } }
	}

	public class MeshRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		readonly Vector3[] m_Positions = new Vector3[2];

		public void SetPosition(int index, Vector3 position) { m_Positions[index] = position; }
		public Vector3 GetPosition(int index) { return m_Positions[index]; }
	}

	public class Animator : Behaviour
	{
		public float speed = 1f;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1f;
		public bool isPlaying { get; private set; }

		/// <summary>Every clip it was asked to play, in order.</summary>
		public readonly List<AudioClip> Played = new List<AudioClip>();

		public void Play() { isPlaying = true; Played.Add(clip); }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { Played.Add(clip); }

		// The clip plays from an object of its own at the position, which goes when the clip ends.
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			GameObject go = new GameObject("One shot audio");
			go.transform.position = position;
			go.AddComponent<AudioSource>().PlayOneShot(clip);
			Scene.s_DestroyAt.Add(new KeyValuePair<Object, float>(go, Time.time + clip.length));
		}
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}

	public class Light : Behaviour
	{
		public Color color = Color.white;
	}

	public class NetworkView : Behaviour
	{
		// There is no network here: this machine owns every object.
		public bool isMine { get { return true; } }
	}

	public class Terrain : Behaviour
	{
		public float basemapDistance = 1000f;
		public float detailObjectDistance = 80f;
		public float treeBillboardDistance = 50f;

		public static Terrain activeTerrain { get { return (Terrain)Scene.FindObjects(typeof(Terrain)).FirstOrDefault(t => ((Terrain)t).enabled); } }
	}

	public class GUIText : Behaviour
	{
		public string text = "";
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;

		/// <summary>The enabled camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				return GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
			}
		}

		float aspect { get { return Screen.height > 0 ? Screen.width / (float)Screen.height : 1f; } }
		float tanHalf { get { return (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }

		// z is the distance in front of the camera, negative behind it.
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float z = Math.Abs(l.z) < 1e-6f ? 1e-6f : l.z;
			return new Vector3(l.x / (z * tanHalf * aspect) * 0.5f + 0.5f, l.y / (z * tanHalf) * 0.5f + 0.5f, l.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float nx = position.x / Screen.width * 2f - 1f, ny = position.y / Screen.height * 2f - 1f;
			Vector3 l = new Vector3(nx * position.z * tanHalf * aspect, ny * position.z * tanHalf, position.z);
			return transform.position + transform.rotation * l;
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 near = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			return new Ray(near, near - transform.position);
		}
	}

	public static class GUI
	{
		/// <summary>One thing an OnGUI call drew.</summary>
		public class Record
		{
			public string kind;
			public Rect rect;
			public string text;
			public Texture texture;
			public int depth;
			public GUISkin skin;
			public Color contentColor;
		}

		internal static readonly List<Record> s_Records = new List<Record>();

		public static GUISkin skin;
		public static Color contentColor = Color.white;
		public static int depth;

		static void Add(string kind, Rect rect, string text, Texture texture)
		{
			s_Records.Add(new Record { kind = kind, rect = rect, text = text, texture = texture, depth = depth, skin = skin, contentColor = contentColor });
		}

		public static void Box(Rect position, string text) { Add("Box", position, text, null); }
		public static void DrawTexture(Rect position, Texture image) { Add("DrawTexture", position, null, image); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { Add("DrawTexture", position, null, image); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) { Add("DrawTexture", position, null, image); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) { Add("DrawTexture", position, null, image); }
	}

	public static class Gizmos
	{
		/// <summary>One sphere an OnDrawGizmos call drew.</summary>
		public class Record
		{
			public Vector3 center;
			public float radius;
			public Color color;
		}

		internal static readonly List<Record> s_Records = new List<Record>();

		public static Color color = Color.white;

		public static void DrawSphere(Vector3 center, float radius) { s_Records.Add(new Record { center = center, radius = radius, color = color }); }
	}
}
