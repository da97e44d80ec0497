// Stand-in for the Unity engine's player loop: the scene, the frames and their order, for the host
// (example/) and the tests to drive. Not part of Unity's API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal static List<GameObject> s_scene = new List<GameObject>();
		internal static bool s_loading;
		internal static List<KeyValuePair<Object, float>> s_destroys = new List<KeyValuePair<Object, float>>();
		internal static List<Coroutine> s_coroutines = new List<Coroutine>();
		internal static List<Coroutine> s_invokes = new List<Coroutine>();
		private static Dictionary<Renderer, bool> s_visible = new Dictionary<Renderer, bool>();
		private static Dictionary<string, MethodInfo> s_methods = new Dictionary<string, MethodInfo>();

		public static int frameCount;
		public static bool quit;
		public static List<string> log = new List<string>();
		public static List<Exception> errors = new List<Exception>();
		// The input of the coming frame, set by the host.
		public static Touch[] touches = new Touch[0];
		public static Vector3 mousePosition;
		public static bool escape;
		public static SystemLanguage language =
			(Environment.GetEnvironmentVariable("LANG") ?? "").StartsWith("ru") ? SystemLanguage.Russian : SystemLanguage.English;

		public static IEnumerable<GameObject> scene { get { return s_scene.Where(g => g.activeInHierarchy); } }
		public static IEnumerable<GameObject> all { get { return s_scene; } }

		public static void Print(string line)
		{
			log.Add(line);
			Console.WriteLine(line);
		}

		// Unloads the scene, builds a new one, then wakes it as a scene load does.
		public static void Load(Action build)
		{
			Unload();
			s_loading = true;
			build();
			s_loading = false;
			foreach (GameObject go in s_scene.ToArray())
				if (go.transform.parent == null) go.Wake();
		}

		public static void Unload()
		{
			foreach (GameObject go in s_scene.ToArray())
				foreach (Component c in go.m_components.ToArray()) Destroying(c);
			foreach (GameObject go in s_scene)
			{
				go.m_destroyed = true;
				foreach (Component c in go.m_components) c.m_destroyed = true;
			}
			s_scene.Clear();
			s_destroys.Clear();
			s_coroutines.Clear();
			s_invokes.Clear();
			s_visible.Clear();
			touches = new Touch[0];
			escape = false;
			quit = false;
			Time.time = 0f;
			Time.timeScale = 1f;
		}

		// Keeps the object and its children out of the scene: never awake, updated, found or hit.
		public static void Prefab(GameObject go)
		{
			go.m_prefab = true;
			foreach (Transform child in go.transform.m_children) Prefab(child.gameObject);
			s_scene.Remove(go);
		}

		// One frame: Start, FixedUpdate and physics, Update, coroutines, Invoke, OnGUI, visibility,
		// then the destroys that are due.
		public static void Frame(float step)
		{
			frameCount++;
			Time.deltaTime = step * Time.timeScale;
			Time.time += Time.deltaTime;
			List<Behaviour> all = Behaviours();
			foreach (Behaviour b in all)
				if (!b.m_started && b.isActiveAndEnabled)
				{
					b.m_started = true;
					Call(b, "Start");
				}
			all = all.Where(b => b.m_started).ToList();
			// FixedUpdate and the rigid-body step run once per frame with the frame's scaled step,
			// whereas Unity runs them zero or more times per frame at Time.fixedDeltaTime.
			Each(all, "FixedUpdate");
			foreach (GameObject go in s_scene.ToArray())
			{
				Rigidbody rb = go.activeInHierarchy ? go.GetComponent<Rigidbody>() : null;
				if (rb != null) rb.Step(Time.deltaTime);
			}
			// LateUpdate is never called here, unlike Unity, which calls it after Update and the
			// coroutines.
			Each(all, "Update");
			foreach (Coroutine r in s_coroutines.ToArray())
				if (s_coroutines.Contains(r) && r.resumeFrame <= frameCount && r.resumeTime <= Time.time)
				{
					if (r.owner.m_destroyed) s_coroutines.Remove(r);
					else Step(r);
				}
			foreach (Coroutine r in s_invokes.ToArray())
				if (r.resumeTime <= Time.time)
				{
					s_invokes.Remove(r);
					if (!r.owner.m_destroyed) Call(r.owner, r.methodName);
				}
			// OnGUI runs once per frame here, while Unity calls it once for each GUI event, often
			// several times a frame.
			Each(Behaviours().Where(b => b.m_started).ToList(), "OnGUI");
			Visibility();
			foreach (KeyValuePair<Object, float> d in s_destroys.ToArray())
				if (d.Value <= Time.time)
				{
					s_destroys.Remove(d);
					DestroyNow(d.Key);
				}
			touches = new Touch[0];
			escape = false;
		}

		private static List<Behaviour> Behaviours()
		{
			var list = new List<Behaviour>();
			foreach (GameObject go in s_scene.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.m_components)
						if (c is Behaviour) list.Add((Behaviour)c);
			return list;
		}

		private static void Each(List<Behaviour> list, string method)
		{
			foreach (Behaviour b in list)
				if (b.isActiveAndEnabled) Call(b, method);
		}

		// A renderer on screen gets OnBecameVisible, one that leaves it OnBecameInvisible.
		private static void Visibility()
		{
			// Visibility follows only Camera.main and the object's position here, not the
			// renderer's bounds as seen by any camera as in Unity.
			Camera cam = Camera.main;
			if (cam == null) return;
			foreach (GameObject go in s_scene.ToArray())
			{
				Renderer r = go.activeInHierarchy ? go.GetComponent<Renderer>() : null;
				if (r == null) continue;
				Vector3 p = cam.WorldToViewportPoint(go.transform.position);
				bool visible = r.enabled && p.x >= 0 && p.x <= 1 && p.y >= 0 && p.y <= 1;
				bool was;
				s_visible.TryGetValue(r, out was);
				if (visible == was) continue;
				s_visible[r] = visible;
				foreach (Component c in go.m_components.ToArray())
					if (c is Behaviour) Call((Behaviour)c, visible ? "OnBecameVisible" : "OnBecameInvisible");
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.m_destroyed) return;
			GameObject go = obj as GameObject;
			Component c = obj as Component;
			if (go != null)
			{
				foreach (Transform child in go.transform.m_children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component comp in go.m_components.ToArray()) Destroying(comp);
				foreach (Component comp in go.m_components) comp.m_destroyed = true;
				s_coroutines.RemoveAll(r => r.owner.gameObject == go);
				if (go.transform.m_parent != null) go.transform.m_parent.m_children.Remove(go.transform);
				s_scene.Remove(go);
			}
			else if (c != null)
			{
				Destroying(c);
				c.gameObject.m_components.Remove(c);
				s_coroutines.RemoveAll(r => r.owner == c);
			}
			obj.m_destroyed = true;
		}

		// A behaviour that has woken gets OnDestroy as it goes.
		static void Destroying(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b != null && b.m_awoken && !b.m_destroyed) Call(b, "OnDestroy");
		}

		// Runs a coroutine to its next yield and decides when it resumes.
		internal static void Step(Coroutine r)
		{
			bool more;
			try { more = r.routine.MoveNext(); }
			catch (Exception e) { s_coroutines.Remove(r); errors.Add(e); Debug.LogError(e.ToString()); return; }
			if (!more) { s_coroutines.Remove(r); return; }
			r.resumeFrame = frameCount + 1;
			// Only WaitForSeconds delays a coroutine here: any other yielded value, a nested
			// coroutine included, resumes it on the next frame, whereas Unity waits for a yielded
			// coroutine to finish.
			WaitForSeconds w = r.routine.Current as WaitForSeconds;
			r.resumeTime = w == null ? 0f : Time.time + w.m_seconds;
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo m;
			if (s_methods.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
			s_methods[key] = m;
			return m;
		}

		internal static void Call(Behaviour b, string method)
		{
			MethodInfo m = FindMethod(b.GetType(), method);
			if (m != null && m.GetParameters().Length == 0) Invoke(m, b, null);
		}

		// As in Unity, an exception in a script is logged and the frame goes on.
		internal static void Invoke(MethodInfo m, object target, object[] args)
		{
			try { m.Invoke(target, args); }
			catch (TargetInvocationException e) { errors.Add(e.InnerException); Debug.LogError(e.InnerException.ToString()); }
		}

		// Fields of a copied component that point into the copied tree point to the copies.
		internal static void Remap(Object copy, Dictionary<Object, Object> map)
		{
			if (!(copy is Component) || copy is Transform) return;
			for (Type t = copy.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(copy);
					Object o = v as Object;
					Object mapped;
					if (!ReferenceEquals(o, null) && map.TryGetValue(o, out mapped)) f.SetValue(copy, mapped);
					// Object fields and arrays of objects are remapped here, but lists of objects
					// are not, unlike Unity's Instantiate.
					Object[] arr = v as Object[];
					if (arr != null && arr.Any(a => !ReferenceEquals(a, null) && map.ContainsKey(a)))
					{
						Array fresh = Array.CreateInstance(arr.GetType().GetElementType(), arr.Length);
						for (int i = 0; i < arr.Length; i++)
							fresh.SetValue(!ReferenceEquals(arr[i], null) && map.ContainsKey(arr[i]) ? map[arr[i]] : arr[i], i);
						f.SetValue(copy, fresh);
					}
				}
		}
	}
}
