// Stand-in for the game engine: Transform, the parent/children hierarchy and local position, scale and rotation.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Hierarchy node. Positions are local only (there is no world space): SetParent keeps local values.
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		internal Transform m_parent;
		internal readonly List<Transform> children = new List<Transform>();
		internal Vector3 m_position;
		internal Vector3 m_scale = Vector3.one;
		internal Vector3 m_euler;

		internal Transform()
		{
		}

		public Transform parent {
			get { return m_parent; }
			set { SetParent(value); }
		}

		public void SetParent(Transform parent)
		{
			SetParent(parent, true);
		}

		/// <summary>Moves this object under parent (null: to the root), at the end of its children.</summary>
		public void SetParent(Transform parent, bool worldPositionStays)
		{
			bool was = go.activeInHierarchy;
			if ((object)m_parent != null) m_parent.children.Remove(this);
			m_parent = parent;
			if ((object)parent != null) parent.children.Add(this);
			Engine.ActiveChanged(go, was);
		}

		public int childCount {
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		/// <summary>A child by name, or a descendant by "A/B" path.</summary>
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/')) {
				t = t.children.Find(c => c.go.m_name == part);
				if ((object)t == null) return null;
			}
			return t;
		}

		public void SetAsLastSibling()
		{
			if ((object)m_parent == null) return;
			m_parent.children.Remove(this);
			m_parent.children.Add(this);
		}

		public void SetAsFirstSibling()
		{
			if ((object)m_parent == null) return;
			m_parent.children.Remove(this);
			m_parent.children.Insert(0, this);
		}

		public Vector3 localPosition {
			get { return m_position; }
			set { m_position = value; }
		}

		public Vector3 localScale {
			get { return m_scale; }
			set { m_scale = value; }
		}

		public Vector3 eulerAngles {
			get { return m_euler; }
			set { m_euler = value; }
		}

		public Vector3 localEulerAngles {
			get { return m_euler; }
			set { m_euler = value; }
		}

		public void Rotate(Vector3 eulers)
		{
			m_euler = new Vector3((m_euler.x + eulers.x) % 360f, (m_euler.y + eulers.y) % 360f, (m_euler.z + eulers.z) % 360f);
		}

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			Rotate(new Vector3(xAngle, yAngle, zAngle));
		}

		public IEnumerator GetEnumerator()
		{
			return new List<Transform>(children).GetEnumerator();
		}
	}
}
