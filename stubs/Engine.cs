// Stand-in for the game engine's player loop (namespace UnityEngine): the scene, Awake/OnEnable/Start,
// Update, coroutines, animation events, LateUpdate, triggers, visibility and the end-of-frame destroy
// queue. The start (host/) builds the scene through it and runs its frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly HashSet<GameObject> assets = new HashSet<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
		static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
		static bool loaded;

		/// <summary>Every line the game prints (logs, sounds, links, scene requests, quit).</summary>
		public static readonly List<string> Lines = new List<string>();
		/// <summary>Exceptions thrown by scripts; they are logged and the frame goes on.</summary>
		public static readonly List<Exception> Errors = new List<Exception>();
		public static Action<string> Output;

		public static void Log(string line)
		{
			Lines.Add(line);
			if (Output != null) Output(line);
		}

		/// <summary>Empties the scene, as a new run of the program would start.</summary>
		public static void Reset()
		{
			objects.Clear();
			assets.Clear();
			coroutines.Clear();
			destroyQueue.Clear();
			touching.Clear();
			Lines.Clear();
			Errors.Clear();
			loaded = false;
			Random.generator = new System.Random();
			Time.Reset();
			Input.Reset();
			Application.Reset();
			Resources.Reset();
			Gizmos.Reset();
		}

		internal static void Register(GameObject go) { objects.Add(go); }

		internal static IEnumerable<GameObject> SceneObjects()
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && !assets.Contains(go)) yield return go;
		}

		/// <summary>Takes a hierarchy out of the scene: it becomes a prefab, reached by fields and Resources.</summary>
		public static T MakePrefab<T>(T root) where T : Object
		{
			GameObject go = root as GameObject ?? ((Component)(Object)root).gameObject;
			foreach (Transform t in go.GetComponentsInChildren(typeof(Transform), true)) assets.Add(t.gameObject);
			return root;
		}

		static bool Live(GameObject go) { return loaded && !go.destroyed && !assets.Contains(go); }

		/// <summary>Wakes the scene as loaded: Awake and OnEnable on every active object, in order.</summary>
		public static void Load()
		{
			loaded = true;
			List<GameObject> active = new List<GameObject>();
			foreach (GameObject go in SceneObjects())
				if (go.activeInHierarchy) active.Add(go);
			Activate(active);
		}

		internal static List<GameObject> ActiveTree(GameObject root)
		{
			List<GameObject> list = new List<GameObject>();
			if (!Live(root)) return list;
			foreach (Transform t in root.GetComponentsInChildren(typeof(Transform))) list.Add(t.gameObject);
			return list;
		}

		internal static void ActivationChanged(List<GameObject> before, List<GameObject> after)
		{
			List<GameObject> gone = before.FindAll(g => !after.Contains(g));
			List<GameObject> come = after.FindAll(g => !before.Contains(g));
			foreach (GameObject go in gone)
			{
				foreach (Component c in go.components.ToArray())
					if (c is Behaviour b && b.enabled && !c.destroyed) Disable(b);
				coroutines.RemoveAll(r => r.owner.gameObject == go);
			}
			Activate(come);
		}

		internal static void Disable(Behaviour b)
		{
			Call(b, "OnDisable");
			if (b is Animator a) a.Stop();
			if (b is Renderer r) r.visible = false;
		}

		static void Activate(List<GameObject> list)
		{
			foreach (GameObject go in list) go.awoken = true;
			foreach (GameObject go in list)
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour mb && !mb.awake) { mb.awake = true; Call(mb, "Awake"); }
			foreach (GameObject go in list)
				foreach (Component c in go.components.ToArray())
					if (c is Behaviour b && b.enabled && go.activeInHierarchy && !c.destroyed) Enable(b);
		}

		internal static void Enable(Behaviour b)
		{
			Call(b, "OnEnable");
			if (b is Animator a) a.Begin();
		}

		internal static void Awaken(Component c)
		{
			if (c is MonoBehaviour mb && !mb.awake) { mb.awake = true; Call(mb, "Awake"); }
			if (c is Behaviour b && b.enabled) Enable(b);
		}

		// ---- messages -------------------------------------------------------------------------

		static MethodInfo[] Methods(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo[] found)) return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && list.TrueForAll(o => o.GetBaseDefinition() != m.GetBaseDefinition()))
						list.Add(m);
			found = list.ToArray();
			methods[(type, name)] = found;
			return found;
		}

		/// <summary>Calls a parameterless method of that name on one script, if it has one.</summary>
		internal static bool Call(Component c, string name)
		{
			if (!(c is MonoBehaviour mb)) return false;
			foreach (MethodInfo m in Methods(c.GetType(), name))
				if (m.GetParameters().Length == 0) { Invoke(mb, m, null); return true; }
			return false;
		}

		static void Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
		{
			object result;
			try
			{
				result = m.Invoke(mb, args);
			}
			catch (TargetInvocationException e)
			{
				Exception inner = e.InnerException ?? e;
				Errors.Add(inner);
				Log("Exception in " + mb.GetType().Name + "." + m.Name + ": " + inner.GetType().Name + ": " + inner.Message);
				return;
			}
			if (result is IEnumerator routine) StartCoroutine(mb, routine);
		}

		internal static void Send(GameObject go, string name, object value, bool hasValue, bool quiet = false)
		{
			if (go.destroyed || !go.activeInHierarchy) return;
			bool received = false;
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour mb) || c.destroyed) continue;
				MethodInfo chosen = null;
				object[] args = null;
				foreach (MethodInfo m in Methods(c.GetType(), name))
				{
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 1 && hasValue && TryConvert(value, ps[0].ParameterType, out object arg))
					{
						chosen = m; args = new[] { arg }; break;
					}
					if (ps.Length == 0 && chosen == null) chosen = m;
				}
				if (chosen == null) continue;
				received = true;
				Invoke(mb, chosen, chosen.GetParameters().Length == 0 ? null : args);
			}
			if (!received && !quiet) Log("SendMessage " + name + " has no receiver! (" + go.name + ")");
		}

		static bool TryConvert(object value, Type type, out object arg)
		{
			arg = value;
			if (value == null) return !type.IsValueType;
			if (type.IsInstanceOfType(value)) return true;
			if (value is Vector2 v2 && type == typeof(Vector3)) { arg = (Vector3)v2; return true; }
			if (value is Vector3 v3 && type == typeof(Vector2)) { arg = (Vector2)v3; return true; }
			if (value is IConvertible && type.IsPrimitive) { arg = Convert.ChangeType(value, type); return true; }
			return false;
		}

		// ---- coroutines -----------------------------------------------------------------------

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner };
			c.stack.Push(routine);
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			while (c.stack.Count > 0)
			{
				bool more;
				try
				{
					more = c.stack.Peek().MoveNext();
				}
				catch (Exception e)
				{
					Errors.Add(e);
					Log("Exception in coroutine of " + c.owner.GetType().Name + ": " + e.GetType().Name + ": " + e.Message);
					c.stack.Clear();
					break;
				}
				if (!more) { c.stack.Pop(); continue; }
				object current = c.stack.Peek().Current;
				if (current is IEnumerator nested) { c.stack.Push(nested); continue; }
				c.resumeFrame = Time.frameCount + 1;
				// Only WaitForSeconds adds a time wait; any other yielded object,
				// WaitForEndOfFrame included, resumes on the next frame, whereas Unity resumes
				// WaitForEndOfFrame at the end of the same frame.
				c.waitUntil = current is WaitForSeconds w ? Time.time + w.seconds : 0;
				c.waitFor = current as Coroutine;
				return;
			}
			c.done = true;
		}

		// ---- instantiate and destroy ----------------------------------------------------------

		internal static bool Serializable(Type t)
		{
			if (t.IsArray) return Serializable(t.GetElementType());
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
				|| t == typeof(Vector2) || t == typeof(Vector3) || t == typeof(Quaternion) || t == typeof(Color) || t == typeof(Color32);
		}

		internal static Object Copy(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject copy = CopyTree(source, null, map);
			copy.name = source.name + "(Clone)";
			Func<object, object> remap = null;
			remap = value =>
			{
				if (value is Object o && map.TryGetValue(o, out object mapped)) return mapped;
				if (value is System.Array a)
				{
					System.Array b = System.Array.CreateInstance(a.GetType().GetElementType(), a.Length);
					for (int i = 0; i < a.Length; i++) b.SetValue(remap(a.GetValue(i)), i);
					return b;
				}
				return value;
			};
			foreach (KeyValuePair<object, object> pair in map)
				if (pair.Key is Component from) ((Component)pair.Value).CopyFrom(from, remap);
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			if (loaded) Activate(ActiveTree(copy));
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(source.name) { tag = source.tag, layer = source.layer };
			go.activeSelfFlag = source.activeSelfFlag;
			map[source] = go;
			map[source.transform] = go.transform;
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.gameObjectRef = go;
				go.components.Add(n);
				map[c] = n;
			}
			if (parent != null)
			{
				go.transform.parentRef = parent;
				parent.children.Add(go.transform);
			}
			foreach (Transform child in source.transform.children)
				CopyTree(child.gameObject, go.transform, map);
			return go;
		}

		internal static void QueueDestroy(Object obj)
		{
			if (!destroyQueue.Contains(obj)) destroyQueue.Add(obj);
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				List<GameObject> before = ActiveTree(go);
				ActivationChanged(before, new List<GameObject>());
				if (go.transform.parentRef != null) go.transform.parentRef.children.Remove(go.transform);
				foreach (Transform t in go.GetComponentsInChildren(typeof(Transform), true))
				{
					t.gameObject.destroyed = true;
					foreach (Component c in t.gameObject.components) c.destroyed = true;
					objects.Remove(t.gameObject);
					coroutines.RemoveAll(r => r.owner.gameObject == t.gameObject);
				}
			}
			else if (obj is Transform t)
			{
				// Destroying a Transform here destroys its whole object, whereas Unity refuses to
				// destroy a Transform component, logs an error and leaves the object in place.
				DestroyNow(t.gameObject);
			}
			else if (obj is Component c)
			{
				if (c is Behaviour b && b.enabled && c.gameObject.activeInHierarchy) Disable(b);
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
		}

		// ---- the frame ------------------------------------------------------------------------

		static IEnumerable<T> Live<T>() where T : Component
		{
			foreach (GameObject go in SceneObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						if (c is T t && !c.destroyed) yield return t;
		}

		static bool Running(Behaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

		/// <summary>Runs one frame of the given length.</summary>
		public static void Step(float deltaTime)
		{
			Time.Advance(deltaTime);
			for (bool again = true; again;)
			{
				again = false;
				foreach (MonoBehaviour mb in new List<MonoBehaviour>(Live<MonoBehaviour>()))
					if (!mb.started && Running(mb)) { mb.started = true; again = true; Call(mb, "Start"); }
			}
			Triggers();
			foreach (MonoBehaviour mb in new List<MonoBehaviour>(Live<MonoBehaviour>()))
				if (mb.started && Running(mb)) Call(mb, "Update");
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done || c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) continue;
				if (c.resumeFrame <= Time.frameCount && Time.time >= c.waitUntil - 1e-4f && (c.waitFor == null || c.waitFor.done))
					Advance(c);
			}
			coroutines.RemoveAll(c => c.done);
			foreach (Animator a in new List<Animator>(Live<Animator>()))
				if (Running(a)) a.Tick(deltaTime);
			foreach (MonoBehaviour mb in new List<MonoBehaviour>(Live<MonoBehaviour>()))
				if (mb.started && Running(mb)) Call(mb, "LateUpdate");
			Visibility();
			while (destroyQueue.Count > 0)
			{
				Object[] queue = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (Object o in queue) DestroyNow(o);
			}
			Input.EndFrame();
		}

		/// <summary>OnTriggerEnter2D goes to both objects when two enabled colliders start to overlap.</summary>
		static void Triggers()
		{
			// Unity raises trigger messages only when one collider of the pair has a Rigidbody2D,
			// and it also sends stay and exit messages; this stub sends only OnTriggerEnter2D, to
			// both objects, when two enabled colliders on different objects first overlap as
			// boxes, and it checks a pair only when one side has a receiver.
			List<Collider2D> all = new List<Collider2D>();
			foreach (Collider2D c in Live<Collider2D>()) if (c.enabled) all.Add(c);
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			List<(Collider2D, Collider2D)> entered = new List<(Collider2D, Collider2D)>();
			foreach (Collider2D a in all)
			{
				if (!HasReceiver(a.gameObject, "OnTriggerEnter2D")) continue;
				foreach (Collider2D b in all)
				{
					if (a == b || a.gameObject == b.gameObject || !a.Overlaps(b)) continue;
					var key = a.GetHashCode() < b.GetHashCode() ? (a, b) : (b, a);
					if (now.Add(key) && !touching.Contains(key)) entered.Add(key);
				}
			}
			touching.Clear();
			touching.UnionWith(now);
			foreach (var (a, b) in entered)
			{
				if (!a.destroyed && !b.destroyed) Send(a.gameObject, "OnTriggerEnter2D", b, true, true);
				if (!a.destroyed && !b.destroyed) Send(b.gameObject, "OnTriggerEnter2D", a, true, true);
			}
		}

		static bool HasReceiver(GameObject go, string name)
		{
			foreach (Component c in go.components)
				if (c is MonoBehaviour && Methods(c.GetType(), name).Length > 0) return true;
			return false;
		}

		/// <summary>OnBecameVisible / OnBecameInvisible when an enabled renderer enters or leaves the view.</summary>
		static void Visibility()
		{
			// Unity reports visibility to any camera, including the editor's scene view; this stub
			// tests only Camera.main's view rectangle, and a disabled renderer counts as unseen.
			Camera cam = Camera.main;
			if (cam == null) return;
			foreach (Renderer r in new List<Renderer>(Live<Renderer>()))
			{
				if (r.destroyed || !r.gameObject.activeInHierarchy) continue;
				bool seen = r.enabled && cam.Sees(r.bounds);
				if (seen == r.visible) continue;
				r.visible = seen;
				Send(r.gameObject, seen ? "OnBecameVisible" : "OnBecameInvisible", null, false, true);
			}
		}

		/// <summary>Every active scene object, for the start's printout.</summary>
		public static List<GameObject> ActiveObjects()
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in SceneObjects()) if (go.activeInHierarchy) list.Add(go);
			return list;
		}

		/// <summary>Sends OnDrawGizmos to every active script, as the editor view would.</summary>
		public static void DrawGizmos()
		{
			foreach (MonoBehaviour mb in new List<MonoBehaviour>(Live<MonoBehaviour>())) Call(mb, "OnDrawGizmos");
		}
	}
}
