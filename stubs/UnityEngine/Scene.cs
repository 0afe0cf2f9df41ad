// Stand-in for the Unity engine's scene and frame loop (UnityEngine): what Unity does each frame,
// the copying that Instantiate does, and the end-of-frame destruction.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Instantiate copies only the serialized state of a [Serializable] class of the game's by
	/// value, so the clone has its own. Here CopyValue hands such a value back as the same
	/// reference, so the original and the clone share it.
	/// </summary>
	internal static class Scene
	{
		internal static readonly List<GameObject> s_Objects = new List<GameObject>();
		internal static readonly List<Object> s_ToDestroy = new List<Object>();
		internal static readonly List<KeyValuePair<Object, float>> s_DestroyAt = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();
		static readonly Assembly s_Engine = typeof(Object).Assembly;

		internal static IEnumerable<GameObject> Live { get { return s_Objects.Where(g => g.inScene && g.activeInHierarchy).ToList(); } }

		// The components of the live objects, in creation order.
		internal static IEnumerable<Component> LiveComponents { get { return Live.SelectMany(g => g.m_Components).Where(c => !c.m_Destroyed).ToList(); } }

		internal static IEnumerable<Object> FindObjects(Type type)
		{
			if (type == typeof(GameObject)) return Live.Cast<Object>();
			return LiveComponents.Where(c => type.IsInstanceOfType(c)).Cast<Object>();
		}

		// The running scripts in creation order: on active objects of the scene, enabled.
		static List<MonoBehaviour> Scripts()
		{
			return LiveComponents.OfType<MonoBehaviour>().Where(b => b.m_Enabled).ToList();
		}

		// A method declared by the script or a base class of the game's, public or private.
		internal static MethodInfo FindMethod(Type type, string name, int parameters)
		{
			string key = type.FullName + ":" + name + ":" + parameters;
			MethodInfo found;
			if (s_Methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour); t = t.BaseType)
			{
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
				if (found != null) break;
			}
			s_Methods[key] = found;
			return found;
		}

		// An exception in a script is logged and the frame goes on, as in Unity.
		internal static void Invoke(Object target, MethodInfo m, object[] args)
		{
			try { m.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
		}

		/// <summary>
		/// Only public fields are filled here. Unity's serializer also gives private fields marked
		/// SerializeField an empty string, array or list in place of null, and also creates
		/// instances of null serializable class fields.
		/// </summary>
		internal static void FillSerializedDefaults(Component c)
		{
			if (c.GetType().Assembly == s_Engine) return;
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				if (f.GetValue(c) != null) continue;
				if (f.FieldType == typeof(string)) f.SetValue(c, "");
				else if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
				else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(f.FieldType));
			}
		}

		// The fields Instantiate copies: every state field of the engine's own components, and the
		// serialized fields of the game's scripts.
		static IEnumerable<FieldInfo> CopiedFields(Type type)
		{
			for (Type t = type; t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					// Any public instance field is copied here, whatever its type. So a field of a
					// type Unity does not serialize, such as a Dictionary, ends up as the same
					// object in the original and the clone. Unity leaves such a field as the new
					// instance's own initializer set it.
					if (t.Assembly == s_Engine || f.IsPublic || f.IsDefined(typeof(SerializeField), false)) yield return f;
				}
			}
		}

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(source, null, map);
			copy.name = source.name + "(Clone)";
			copy.transform.position = position ?? source.transform.position;
			copy.transform.rotation = rotation ?? source.transform.rotation;
			foreach (KeyValuePair<Object, Object> pair in map.ToList())
			{
				Component from = pair.Key as Component;
				if (from == null || from is Transform) continue;
				foreach (FieldInfo f in CopiedFields(from.GetType())) f.SetValue(pair.Value, CopyValue(f.GetValue(from), map));
				Behaviour b = from as Behaviour;
				if (b != null) ((Behaviour)pair.Value).m_Enabled = b.m_Enabled;
			}
			foreach (Transform t in copy.transform.Hierarchy().ToList())
			{
				if (!t.gameObject.activeInHierarchy) continue;
				foreach (Component c in t.gameObject.m_Components.ToList()) GameObject.ActivateNew(c);
			}
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.m_ActiveSelf = source.m_ActiveSelf;
			map[source] = copy;
			map[source.transform] = copy.transform;
			if (parent != null) copy.transform.parent = parent;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.m_Components.Where(c => !(c is Transform) && !c.m_Destroyed)) map[c] = copy.Attach(c.GetType());
			foreach (Transform child in source.transform.m_Children.ToList()) CloneTree(child.gameObject, copy.transform, map);
			return copy;
		}

		// A list or array of the copy is its own; references into the copied hierarchy point at the copies.
		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if (!ReferenceEquals(o, null)) { Object mapped; return map.TryGetValue(o, out mapped) ? mapped : o; }
			Array array = value as Array;
			if (array != null)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
				return copy;
			}
			if (value != null && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in (IList)value) list.Add(CopyValue(item, map));
				return list;
			}
			return value;
		}

		static void RunStarts()
		{
			foreach (MonoBehaviour b in Scripts())
			{
				if (b.m_Started || !b.isActiveAndEnabled || b.m_Destroyed) continue;
				b.m_Started = true;
				b.Call("Start");
			}
		}

		static void CallAll(string message)
		{
			foreach (MonoBehaviour b in Scripts())
			{
				if (b.isActiveAndEnabled && !b.m_Destroyed) b.Call(message);
			}
		}

		internal static void Frame(float deltaTime)
		{
			Time.frameCount++;
			Time.s_Time += deltaTime;
			Time.s_DeltaTime = deltaTime;
			RunStarts();
			while (Time.s_FixedTime + Time.fixedDeltaTime <= Time.s_Time + 1e-5f)
			{
				Time.s_FixedTime += Time.fixedDeltaTime;
				Time.s_InFixedStep = true;
				RunStarts();
				CallAll("FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
				Time.s_InFixedStep = false;
			}
			RunStarts();
			CallAll("Update");
			foreach (MonoBehaviour b in LiveComponents.OfType<MonoBehaviour>()) b.Tick();
			GUI.s_Records.Clear();
			CallAll("OnGUI");
			foreach (KeyValuePair<Object, float> due in s_DestroyAt.Where(d => d.Value <= Time.s_Time + 1e-5f).ToList())
			{
				s_DestroyAt.Remove(due);
				Object.Destroy(due.Key);
			}
			DestroyPending();
			Input.EndFrame();
			if (Application.s_LevelToLoad >= 0) Application.Load();
		}

		internal static void DestroyPending()
		{
			while (s_ToDestroy.Count > 0)
			{
				Object o = s_ToDestroy[0];
				s_ToDestroy.RemoveAt(0);
				if (o.m_Destroyed) continue;
				GameObject go = o as GameObject;
				if (go != null) DestroyTree(go);
				else DestroyComponent((Component)o);
			}
		}

		// The scripts are told first, while everything is still alive, then it all goes.
		static void DestroyComponent(Component c)
		{
			Tell(c);
			c.m_Destroyed = true;
			c.gameObject.m_Components.Remove(c);
		}

		static void Tell(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b == null || !b.m_Awoken || !c.gameObject.inScene) return;
			if (b.m_Enabled && c.gameObject.activeInHierarchy) b.Call("OnDisable");
			b.Call("OnDestroy");
		}

		static void DestroyTree(GameObject go)
		{
			go.transform.parent = null;
			List<GameObject> tree = go.transform.Hierarchy().Select(t => t.gameObject).ToList();
			foreach (GameObject g in tree)
			{
				foreach (Component c in g.m_Components.ToList()) Tell(c);
			}
			foreach (GameObject g in tree)
			{
				foreach (Component c in g.m_Components) c.m_Destroyed = true;
				g.m_Components.Clear();
				g.m_Destroyed = true;
				s_Objects.Remove(g);
			}
		}

		// Empties the scene as loading a level does; prefabs stay.
		internal static void Empty()
		{
			foreach (GameObject g in s_Objects.Where(g => g.transform.parent == null && g.inScene).ToList()) s_ToDestroy.Add(g);
			DestroyPending();
		}
	}
}
