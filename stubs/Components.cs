// Stand-in for the game engine's built-in components (namespace UnityEngine): box colliders and
// their queries, renderers, text, lines, camera, animator and audio. They hold what the scripts set;
// nothing is drawn or played.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Bounds
	{
		public Vector3 center;
		public Vector3 extents;

		public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size / 2; }

		public Vector3 size { get { return extents * 2; } }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }
	}

	/// <summary>A box collider: size and offset in the object's space.</summary>
	public class Collider2D : Behaviour
	{
		public Vector2 size = new Vector2(1, 1);
		public Vector2 offset;
		public bool isTrigger = true;

		internal Bounds Box()
		{
			Vector3 s = transform.lossyScale;
			float hx = Mathf.Abs(size.x * s.x) / 2, hy = Mathf.Abs(size.y * s.y) / 2;
			float a = transform.rotation.eulerAngles.z * (float)Math.PI / 180f;
			float c = Mathf.Abs((float)Math.Cos(a)), n = Mathf.Abs((float)Math.Sin(a));
			Vector3 centre = transform.TransformPoint(new Vector3(offset.x, offset.y, 0));
			return new Bounds(centre, new Vector3((hx * c + hy * n) * 2, (hx * n + hy * c) * 2, 0));
		}

		internal bool Contains(Vector2 p)
		{
			Bounds b = Box();
			return p.x >= b.min.x && p.x <= b.max.x && p.y >= b.min.y && p.y <= b.max.y;
		}

		internal bool Overlaps(Collider2D other)
		{
			Bounds a = Box(), b = other.Box();
			return a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y;
		}

		internal bool Touches(Vector2 p, float radius)
		{
			Bounds b = Box();
			float dx = Math.Max(b.min.x - p.x, Math.Max(0, p.x - b.max.x));
			float dy = Math.Max(b.min.y - p.y, Math.Max(0, p.y - b.max.y));
			return dx * dx + dy * dy <= radius * radius;
		}
	}

	public class BoxCollider2D : Collider2D { }

	public class Rigidbody2D : Component
	{
		public bool isKinematic;
	}

	public static class Physics2D
	{
		static List<Collider2D> Candidates(int layerMask)
		{
			List<Collider2D> list = new List<Collider2D>();
			foreach (GameObject go in Engine.ActiveObjects())
				if ((layerMask & (1 << go.layer)) != 0)
					foreach (Component c in go.GetComponents(typeof(Collider2D)))
						if (((Collider2D)c).enabled) list.Add((Collider2D)c);
			return list;
		}

		/// <summary>The collider containing the point; the lowest z when several do.</summary>
		public static Collider2D OverlapPoint(Vector2 point, int layerMask)
		{
			Collider2D best = null;
			foreach (Collider2D c in Candidates(layerMask))
				if (c.Contains(point) && (best == null || c.transform.position.z < best.transform.position.z)) best = c;
			return best;
		}

		public static Collider2D OverlapPoint(Vector2 point) { return OverlapPoint(point, ~0); }

		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask)
		{
			return Candidates(layerMask).FindAll(c => c.Touches(point, radius)).ToArray();
		}
	}

	public class Renderer : Behaviour
	{
		public string sortingLayerName = "Default";
		public int sortingLayerID;
		public int sortingOrder;
		/// <summary>The drawn size in the object's space, set by the start.</summary>
		public Vector2 drawSize = new Vector2(1, 1);
		[NonSerialized] internal bool visible;

		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.position, new Vector3(Mathf.Abs(drawSize.x * s.x), Mathf.Abs(drawSize.y * s.y), 0));
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class LineRenderer : Renderer
	{
		public Vector3[] positions = new Vector3[2];

		public void SetPosition(int index, Vector3 position)
		{
			if (index >= positions.Length) System.Array.Resize(ref positions, index + 1);
			positions[index] = position;
		}
	}

	public class TextMesh : Component
	{
		string shown = "";

		public string text { get { return shown; } set { shown = value ?? ""; } }
	}

	public class Sprite : Object
	{
		public Sprite(string name) { this.name = name; }
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	/// <summary>Play records the clip as played; the start prints it.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;

		public void Play()
		{
			Engine.Log("sound " + (clip == null ? "(none)" : clip.name));
		}
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		/// <summary>The active camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}

		float UnitsPerPixel { get { return orthographicSize * 2 / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 screen)
		{
			Vector3 p = transform.position;
			return new Vector3(p.x + (screen.x - Screen.width / 2f) * UnitsPerPixel,
				p.y + (screen.y - Screen.height / 2f) * UnitsPerPixel, p.z + screen.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 world)
		{
			Vector3 p = transform.position;
			return new Vector3((world.x - p.x) / UnitsPerPixel + Screen.width / 2f,
				(world.y - p.y) / UnitsPerPixel + Screen.height / 2f, world.z - p.z);
		}

		/// <summary>Whether a box lies at least partly in the camera's view.</summary>
		public bool Sees(Bounds b)
		{
			Vector3 p = transform.position;
			float h = orthographicSize, w = orthographicSize * Screen.width / Screen.height;
			return b.max.x > p.x - w && b.min.x < p.x + w && b.max.y > p.y - h && b.min.y < p.y + h;
		}
	}

	/// <summary>
	/// Holds the parameters the scripts set. The start tells it which state plays on enable or on a
	/// parameter value, how long it lasts and which event (method and int) it sends at its end.
	/// </summary>
	public class Animator : Behaviour
	{
		public class State
		{
			public string parameter;
			public int value;
			public float length;
			public string eventName;
			public int eventArg;
		}

		public List<State> states = new List<State>();
		[NonSerialized] Dictionary<string, int> parameters = new Dictionary<string, int>();
		[NonSerialized] State current;
		[NonSerialized] float time;

		/// <summary>A state that plays when the object is enabled (parameter null) or when the parameter takes the value.</summary>
		public Animator AddState(string parameter, int value, float length, string eventName, int eventArg)
		{
			states.Add(new State { parameter = parameter, value = value, length = length, eventName = eventName, eventArg = eventArg });
			return this;
		}

		public void SetInteger(string name, int value)
		{
			parameters[name] = value;
			foreach (State s in states)
				if (s.parameter == name && s.value == value && s != current)
				{
					current = s;
					time = 0;
				}
		}

		public void SetBool(string name, bool value) { SetInteger(name, value ? 1 : 0); }
		public void SetFloat(string name, float value) { SetInteger(name, (int)value); }

		internal void Begin()
		{
			parameters.Clear();
			current = states.Find(s => s.parameter == null);
			time = 0;
		}

		internal void Stop() { current = null; }

		internal void Tick(float deltaTime)
		{
			if (current == null) return;
			time += deltaTime;
			if (time < current.length - 1e-4f) return;
			State ended = current;
			current = null;
			if (ended.eventName != null) gameObject.SendMessage(ended.eventName, ended.eventArg);
		}
	}
}
