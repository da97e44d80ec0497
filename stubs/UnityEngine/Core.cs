// Stand-in for the Unity engine's scene objects and life cycle (Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform): no renderer, the host (example/) runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		private string m_name = "";
		internal bool m_destroyed;

		public virtual string name { get { return m_name; } set { m_name = value; } }

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool an = ReferenceEquals(a, null) || a.m_destroyed;
			bool bn = ReferenceEquals(b, null) || b.m_destroyed;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }

		public static T Instantiate<T>(T original) where T : Object
		{
			return Instantiate(original, Vector3.zero, Quaternion.identity, false);
		}
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return Instantiate(original, position, rotation, true);
		}
		private static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, bool place) where T : Object
		{
			GameObject source = original as GameObject ?? (original as Component).gameObject;
			var map = new Dictionary<Object, Object>();
			bool loading = EngineHost.s_loading;
			EngineHost.s_loading = true;
			GameObject copy = source.Clone(null, map);
			EngineHost.s_loading = loading;
			foreach (Object o in map.Values) EngineHost.Remap(o, map);
			copy.transform.localPosition = place ? position : source.transform.position;
			copy.Wake();
			return (T)map[original];
		}

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (obj == null) return;
			EngineHost.s_destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		public static T FindObjectOfType<T>() where T : Object { return FindObjectOfType(typeof(T)) as T; }
		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in EngineHost.s_scene)
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) return go;
				foreach (Component c in go.m_components)
					if (type.IsInstanceOfType(c) && !c.m_destroyed) return c;
			}
			return null;
		}

		/// <summary>
		/// Gives the bare name; Unity adds the type in parentheses, as in "Player
		/// (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString() { return name; }
	}

	public sealed class GameObject : Object
	{
		internal List<Component> m_components = new List<Component>();
		internal bool m_activeSelf = true;
		internal bool m_prefab;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			m_components.Add(transform);
			EngineHost.s_scene.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return m_activeSelf; } }
		public bool activeInHierarchy
		{
			get { return m_activeSelf && !m_destroyed && !m_prefab && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (m_activeSelf == value) return;
			bool was = activeInHierarchy;
			m_activeSelf = value;
			if (value) Wake();
			else if (was) Sleep();
		}

		public T AddComponent<T>() where T : Component
		{
			T c = (T)Activator.CreateInstance(typeof(T), true);
			Attach(c);
			Wake();
			return c;
		}
		internal void Attach(Component c)
		{
			c.gameObject = this;
			m_components.Add(c);
		}

		public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }
		public Component GetComponent(Type type)
		{
			foreach (Component c in m_components)
				if (type.IsInstanceOfType(c) && !c.m_destroyed) return c;
			return null;
		}
		public Component GetComponent(string type)
		{
			foreach (Component c in m_components)
				if (c.GetType().Name == type && !c.m_destroyed) return c;
			return null;
		}
		public T GetComponentInChildren<T>() where T : class
		{
			T c = GetComponent<T>();
			if (c != null) return c;
			// Inactive children, and an inactive self, are searched too; Unity's
			// GetComponentInChildren without includeInactive only returns components on active
			// objects.
			foreach (Transform child in transform.m_children)
			{
				c = child.gameObject.GetComponentInChildren<T>();
				if (c != null) return c;
			}
			return null;
		}

		// Calls the method (public or private) on every component of this object that has it.
		public void SendMessage(string methodName) { SendMessage(methodName, null); }
		public void SendMessage(string methodName, object value)
		{
			bool received = false;
			foreach (Component c in m_components.ToArray())
			{
				MethodInfo m = EngineHost.FindMethod(c.GetType(), methodName);
				if (m == null || m_destroyed) continue;
				received = true;
				EngineHost.Invoke(m, c, m.GetParameters().Length == 0 ? null : new object[] { value });
			}
			if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// A tag that is not defined gives null in this stub, unlike Unity, which throws for an
			// undefined tag.
			foreach (GameObject go in EngineHost.s_scene)
				if (go.tag == tag && go.activeInHierarchy) return go;
			return null;
		}

		// Awake once when first active, OnEnable at each activation, through the whole tree.
		internal void Wake()
		{
			if (EngineHost.s_loading || !activeInHierarchy) return;
			foreach (Component c in m_components.ToArray())
			{
				Behaviour b = c as Behaviour;
				if (b == null || b.m_destroyed) continue;
				if (!b.m_awoken)
				{
					b.m_awoken = true;
					EngineHost.Call(b, "Awake");
				}
				if (b.enabled && !b.m_onEnabled && activeInHierarchy)
				{
					b.m_onEnabled = true;
					EngineHost.Call(b, "OnEnable");
				}
			}
			foreach (Transform child in transform.m_children.ToArray())
				child.gameObject.Wake();
		}

		// Deactivation stops the coroutines of the whole tree.
		internal void Sleep()
		{
			// No OnDisable is called here; Unity calls OnDisable on each enabled behaviour that a
			// deactivation reaches.
			foreach (Component c in m_components)
				if (c is Behaviour) ((Behaviour)c).m_onEnabled = false;
			EngineHost.s_coroutines.RemoveAll(r => r.owner.gameObject == this);
			foreach (Transform child in transform.m_children)
				child.gameObject.Sleep();
		}

		internal GameObject Clone(Transform parent, Dictionary<Object, Object> map)
		{
			// The copy keeps the source's name; Unity adds "(Clone)" to the name of an
			// instantiated object.
			GameObject copy = new GameObject(name);
			copy.tag = tag;
			copy.m_activeSelf = m_activeSelf;
			map[this] = copy;
			map[transform] = copy.transform;
			copy.transform.m_parent = parent;
			if (parent != null) parent.m_children.Add(copy.transform);
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localScale = transform.localScale;
			copy.transform.forward = transform.forward;
			foreach (Component c in m_components)
			{
				if (c is Transform || c.m_destroyed) continue;
				Component cc = c.Copy();
				copy.Attach(cc);
				map[c] = cc;
			}
			foreach (Transform child in transform.m_children)
				child.gameObject.Clone(copy.transform, map);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		public T GetComponentInChildren<T>() where T : class { return gameObject.GetComponentInChildren<T>(); }
		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }

		internal virtual Component Copy()
		{
			Component c = (Component)MemberwiseClone();
			c.m_destroyed = false;
			return c;
		}
	}

	public class Behaviour : Component
	{
		private bool m_enabled = true;
		internal bool m_awoken, m_started, m_onEnabled;

		public virtual bool enabled
		{
			get { return m_enabled; }
			set
			{
				m_enabled = value;
				if (value && m_awoken && !m_onEnabled && gameObject.activeInHierarchy)
				{
					m_onEnabled = true;
					EngineHost.Call(this, "OnEnable");
				}
				// Disabling calls no OnDisable here; Unity calls OnDisable when an enabled
				// behaviour on an active object is disabled.
				if (!value) m_onEnabled = false;
			}
		}
		internal bool isActiveAndEnabled { get { return m_enabled && !m_destroyed && gameObject.activeInHierarchy; } }

		// A script's copy starts anew and takes the public (serialized) fields; an engine
		// component is copied whole.
		internal override Component Copy()
		{
			if (!(this is MonoBehaviour))
			{
				Behaviour b = (Behaviour)base.Copy();
				b.m_awoken = b.m_started = b.m_onEnabled = false;
				return b;
			}
			Behaviour s = (Behaviour)Activator.CreateInstance(GetType(), true);
			// Only public fields are copied, each as it stands, so a public list is shared with
			// the source; Unity also copies private [SerializeField] fields, skips [NonSerialized]
			// ones and gives the copy its own serialized lists.
			for (Type t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
					f.SetValue(s, f.GetValue(this));
			s.m_enabled = m_enabled;
			return s;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return StartCoroutine(routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = EngineHost.FindMethod(GetType(), methodName);
			object[] args = m.GetParameters().Length == 0 ? null : new object[] { value };
			return StartCoroutine((IEnumerator)m.Invoke(this, args), methodName);
		}
		private Coroutine StartCoroutine(IEnumerator routine, string methodName)
		{
			Coroutine r = new Coroutine { owner = this, methodName = methodName, routine = routine };
			EngineHost.s_coroutines.Add(r);
			EngineHost.Step(r);
			return r;
		}
		public void StopCoroutine(string methodName)
		{
			EngineHost.s_coroutines.RemoveAll(r => r.owner == this && r.methodName == methodName);
		}
		public void StopAllCoroutines() { EngineHost.s_coroutines.RemoveAll(r => r.owner == this); }

		public void Invoke(string methodName, float time)
		{
			EngineHost.s_invokes.Add(new Coroutine { owner = this, methodName = methodName, resumeTime = Time.time + time });
		}

		public static void print(object message) { Debug.Log(message); }
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal string methodName;
		internal IEnumerator routine;
		internal float resumeTime;
		internal int resumeFrame;
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_seconds;
		public WaitForSeconds(float seconds) { m_seconds = seconds; }
	}

	// Rotation is kept as nothing: forward stays as set (+z unless the scene sets it).
	public sealed class Transform : Component
	{
		internal Transform m_parent;
		internal List<Transform> m_children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 forward = new Vector3(0, 0, 1);

		public Vector3 position
		{
			// The parent's position is simply added, ignoring the parent's rotation and scale,
			// which Unity applies to a child's local position.
			get { return m_parent == null ? localPosition : m_parent.position + localPosition; }
			set { localPosition = m_parent == null ? value : value - m_parent.position; }
		}

		public Transform parent
		{
			get { return m_parent; }
			set { SetParent(value, true); }
		}
		public void SetParent(Transform value, bool worldPositionStays)
		{
			Vector3 world = position;
			if (m_parent != null) m_parent.m_children.Remove(this);
			m_parent = value;
			if (value != null) value.m_children.Add(this);
			if (worldPositionStays) position = world;
		}

		public int childCount { get { return m_children.Count; } }
		public Transform GetChild(int index) { return m_children[index]; }

		public void Rotate(Vector3 eulers) { }
		public void Rotate(float x, float y, float z) { }
		public void RotateAround(Vector3 axis, float angle) { }
		public void Translate(Vector3 translation) { localPosition += translation; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }
}
