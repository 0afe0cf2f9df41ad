// Stand-in for the Unity engine's Transform (UnityEngine): parent and children, world and local
// position, rotation and scale, Rotate, Translate, LookAt and the direction helpers.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { World, Self }

	/// <summary>
	/// Unlike Unity's Transform, this stub does not implement IEnumerable, so foreach over a
	/// transform does not reach its children here; they are reached through m_Children or
	/// Hierarchy.
	/// </summary>
	public class Transform : Component
	{
		Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return m_Parent; }
			set
			{
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				if (m_Parent != null) m_Parent.m_Children.Remove(this);
				m_Parent = value;
				if (value != null) value.m_Children.Add(this);
				position = p;
				rotation = r;
				localScale = value == null ? s : Divide(s, value.lossyScale);
			}
		}

		public Transform root { get { return m_Parent == null ? this : m_Parent.root; } }
		public int childCount { get { return m_Children.Count; } }

		// This transform and every descendant, depth first, self first.
		internal IEnumerable<Transform> Hierarchy()
		{
			yield return this;
			foreach (Transform child in new List<Transform>(m_Children))
			{
				foreach (Transform t in child.Hierarchy()) yield return t;
			}
		}

		public void DetachChildren()
		{
			foreach (Transform child in new List<Transform>(m_Children)) child.parent = null;
		}

		public Vector3 lossyScale { get { return m_Parent == null ? localScale : Vector3.Scale(m_Parent.lossyScale, localScale); } }

		public Vector3 position
		{
			get { return m_Parent == null ? localPosition : m_Parent.TransformPoint(localPosition); }
			set { localPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return m_Parent == null ? localRotation : m_Parent.rotation * localRotation; }
			set { localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
		public Vector3 TransformPoint(Vector3 point) { return position + rotation * Vector3.Scale(lossyScale, point); }

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			return Divide(Quaternion.Inverse(rotation) * (point - position), lossyScale);
		}

		static Vector3 Divide(Vector3 v, Vector3 s)
		{
			return new Vector3(s.x != 0 ? v.x / s.x : 0, s.y != 0 ? v.y / s.y : 0, s.z != 0 ? v.z / s.z : 0);
		}

		public void Rotate(Vector3 eulers) { Rotate(eulers, Space.Self); }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z), Space.Self); }

		public void Rotate(Vector3 eulers, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler(eulers);
			if (relativeTo == Space.Self) localRotation = localRotation * q;
			else rotation = q * rotation;
		}

		public void Translate(Vector3 translation) { Translate(translation, Space.Self); }

		public void Translate(Vector3 translation, Space relativeTo)
		{
			position += relativeTo == Space.Self ? TransformDirection(translation) : translation;
		}

		public void LookAt(Transform target) { LookAt(target.position); }

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 dir = worldPosition - position;
			if (dir != Vector3.zero) rotation = Quaternion.LookRotation(dir, Vector3.up);
		}
	}
}
