// Stand-in for the Unity engine's object model (UnityEngine): Object with Unity's null,
// GameObject, Component, Behaviour and MonoBehaviour, messages, Instantiate and Destroy, Find by
// type and tag, active and enabled state, Invoke and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum PrimitiveType { Sphere, Cube }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	public class Object
	{
		internal bool m_Destroyed;
		string m_Name = "";

		public virtual string name { get { return m_Name; } set { m_Name = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_Destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object other) { return other == null ? m_Destroyed : ReferenceEquals(this, other); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static Object Instantiate(Object original) { return Scene.Clone(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Scene.Clone(original, position, rotation); }

		public static void Destroy(Object obj) { if (!IsNull(obj)) Scene.s_ToDestroy.Add(obj); }

		public static Object FindObjectOfType(Type type) { return Scene.FindObjects(type).FirstOrDefault(); }

		// An array of the type asked for, so that "as T[]" works on it.
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = Scene.FindObjects(type).ToList();
			Array array = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) array.SetValue(found[i], i);
			return (Object[])array;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal bool m_ActiveSelf = true;
		internal bool m_Prefab;
		readonly Transform m_Transform;

		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			m_Transform = new Transform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
			Scene.s_Objects.Add(this);
		}

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }

		internal bool inScene { get { return !transform.root.gameObject.m_Prefab && !m_Destroyed; } }

		public bool activeSelf { get { return m_ActiveSelf; } }
		public bool activeInHierarchy { get { return m_ActiveSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value) return;
			List<GameObject> tree = transform.Hierarchy().Select(t => t.gameObject).ToList();
			Dictionary<GameObject, bool> before = tree.ToDictionary(g => g, g => g.activeInHierarchy);
			m_ActiveSelf = value;
			foreach (GameObject g in tree)
			{
				if (g.activeInHierarchy != before[g] && g.inScene) g.ActivationChanged(g.activeInHierarchy);
			}
		}

		public void SetActiveRecursively(bool state)
		{
			foreach (Transform t in transform.Hierarchy().ToList()) t.gameObject.SetActive(state);
		}

		internal void ActivationChanged(bool nowActive)
		{
			foreach (Behaviour b in m_Components.OfType<Behaviour>().ToList())
			{
				if (nowActive) ActivateNew(b);
				else
				{
					if (b.m_Enabled && b.m_Awoken) b.Call("OnDisable");
					MonoBehaviour mb = b as MonoBehaviour;
					if (mb != null) mb.StopAllCoroutines();
				}
			}
		}

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
			}
			Component c = Attach(type);
			Scene.FillSerializedDefaults(c);
			if (inScene && activeInHierarchy) ActivateNew(c);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		internal Component Attach(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = this;
			m_Components.Add(c);
			return c;
		}

		internal static void ActivateNew(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b == null) return;
			b.AwakeOnce();
			if (b.m_Enabled && !b.m_Destroyed) b.Call("OnEnable");
		}

		public Component GetComponent(Type type) { return m_Components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.m_Destroyed); }
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return transform.Hierarchy()
				.Where(t => includeInactive || t.gameObject.activeInHierarchy)
				.SelectMany(t => t.gameObject.m_Components.Where(c => !c.m_Destroyed).OfType<T>()).ToArray();
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (MonoBehaviour mb in m_Components.OfType<MonoBehaviour>().ToList())
			{
				received |= mb.Receive(methodName, value);
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object value) { BroadcastMessage(methodName, value, SendMessageOptions.RequireReceiver); }

		public void BroadcastMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Transform t in transform.Hierarchy().Where(t => t.gameObject.activeInHierarchy).ToList())
			{
				foreach (MonoBehaviour mb in t.gameObject.m_Components.OfType<MonoBehaviour>().ToList())
				{
					received |= mb.Receive(methodName, value);
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
			}
		}

		/// <summary>
		/// Only a MeshRenderer and a SphereCollider or BoxCollider are added here, while Unity also
		/// gives a primitive a MeshFilter.
		/// </summary>
		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			GameObject go = new GameObject(type.ToString());
			go.AddComponent<MeshRenderer>();
			if (type == PrimitiveType.Sphere) go.AddComponent<SphereCollider>();
			else go.AddComponent<BoxCollider>();
			return go;
		}

		public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

		/// <summary>
		/// A tag that is not defined gives an empty array here, and null through
		/// FindGameObjectWithTag, unlike Unity, which throws for an undefined tag.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Scene.s_Objects.Where(g => g.tag == tag && g.inScene && g.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject m_GameObject;

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.transform; } }
		public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }
		public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }

		public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }

		public void SendMessage(string methodName) { m_GameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { m_GameObject.SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { m_GameObject.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { m_GameObject.SendMessage(methodName, value, options); }
		public void BroadcastMessage(string methodName) { m_GameObject.BroadcastMessage(methodName); }
		public void BroadcastMessage(string methodName, object value) { m_GameObject.BroadcastMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		internal bool m_Enabled = true;
		internal bool m_Awoken;
		internal bool m_Started;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				if (m_Awoken && gameObject.activeInHierarchy && gameObject.inScene) Call(value ? "OnEnable" : "OnDisable");
			}
		}

		public bool isActiveAndEnabled { get { return m_Enabled && gameObject.activeInHierarchy; } }

		internal void AwakeOnce()
		{
			if (m_Awoken) return;
			m_Awoken = true;
			Call("Awake");
		}

		// Calls a message of the engine's (Awake, Update, OnGUI...) when the script declares it.
		internal bool Call(string message, params object[] args)
		{
			MethodInfo m = Scene.FindMethod(GetType(), message, args.Length);
			if (m == null) return false;
			Scene.Invoke(this, m, args);
			return true;
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly IEnumerator m_Routine;
		internal float m_WaitUntil;
		internal int m_WaitFrame;
		internal bool m_Done;
		internal Coroutine(IEnumerator routine) { m_Routine = routine; }
	}

	public class MonoBehaviour : Behaviour
	{
		sealed class Timer
		{
			public string method;
			public float due;
			public float repeat;
		}

		readonly List<Timer> m_Timers = new List<Timer>();
		readonly List<Coroutine> m_Coroutines = new List<Coroutine>();

		public void Invoke(string methodName, float time)
		{
			m_Timers.Add(new Timer { method = methodName, due = Time.time + time, repeat = -1f });
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			m_Timers.Add(new Timer { method = methodName, due = Time.time + time, repeat = repeatRate });
		}

		public void CancelInvoke() { m_Timers.Clear(); }
		public void CancelInvoke(string methodName) { m_Timers.RemoveAll(t => t.method == methodName); }
		public bool IsInvoking(string methodName) { return m_Timers.Any(t => t.method == methodName); }

		/// <summary>
		/// The routine is queued and runs to its first yield even when the GameObject is inactive,
		/// unlike Unity, which logs an error and does not start a coroutine on an inactive
		/// GameObject.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine co = new Coroutine(routine);
			m_Coroutines.Add(co);
			Advance(co);
			return co;
		}

		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }
		public void StopAllCoroutines() { m_Coroutines.Clear(); }

		void Advance(Coroutine co)
		{
			bool more;
			try { more = co.m_Routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); more = false; }
			if (!more) { co.m_Done = true; m_Coroutines.Remove(co); return; }
			// Only WaitForSeconds delays the routine here; any other yielded value waits a single
			// frame, including a Coroutine, unlike Unity, where yielding a Coroutine waits until
			// that routine has finished.
			WaitForSeconds wait = co.m_Routine.Current as WaitForSeconds;
			co.m_WaitUntil = wait != null ? Time.time + wait.m_Seconds : 0f;
			co.m_WaitFrame = Time.frameCount;
		}

		// Runs the Invoke timers that are due, then resumes the coroutines whose wait is over.
		internal void Tick()
		{
			foreach (Timer t in m_Timers.ToList())
			{
				if (m_Destroyed || !m_Timers.Contains(t) || t.due > Time.time + 1e-5f) continue;
				if (t.repeat > 0f) t.due += t.repeat; else m_Timers.Remove(t);
				MethodInfo m = Scene.FindMethod(GetType(), t.method, 0);
				if (m != null) Scene.Invoke(this, m, new object[0]);
				else Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + t.method + " couldn't be called.");
			}
			if (!gameObject.activeInHierarchy) return;
			foreach (Coroutine co in m_Coroutines.ToList())
			{
				if (!m_Coroutines.Contains(co) || co.m_WaitFrame >= Time.frameCount || Time.time + 1e-5f < co.m_WaitUntil) continue;
				Advance(co);
			}
		}

		// A message sent by name: true when this script has a method of that name.
		internal bool Receive(string methodName, object value)
		{
			MethodInfo m = Scene.FindMethod(GetType(), methodName, 1) ?? Scene.FindMethod(GetType(), methodName, 0);
			if (m == null) return false;
			ParameterInfo[] ps = m.GetParameters();
			if (ps.Length == 0) { Scene.Invoke(this, m, new object[0]); return true; }
			Type p = ps[0].ParameterType;
			if (value == null ? p.IsValueType : !p.IsInstanceOfType(value))
			{
				Debug.LogError("Failed to call function " + methodName + " of class " + GetType().Name + "\nCalling function " + methodName + " with parameter of type " + (value == null ? "null" : value.GetType().Name) + " is not supported");
				return true;
			}
			Scene.Invoke(this, m, new object[] { value });
			return true;
		}
	}
}
