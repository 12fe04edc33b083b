// Stand-in for the Unity engine: transforms with parents, children and local values under the parent.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		Transform parentValue;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localEulerAngles;
		public Vector3 localScale = Vector3.one;

		internal void CopyLocal(Transform source, Transform parent)
		{
			localPosition = source.localPosition;
			localEulerAngles = source.localEulerAngles;
			localScale = source.localScale;
			if (parent != null) { parentValue = parent; parent.children.Add(this); }
		}

		// Setting the parent keeps the world position, rotation and scale, as the engine does.
		public Transform parent
		{
			get { return parentValue; }
			set
			{
				Vector3 pos = position;
				Quaternion rot = rotation;
				Vector3 scale = lossyScale;
				if (parentValue != null) parentValue.children.Remove(this);
				parentValue = value;
				if (value != null) value.children.Add(this);
				position = pos;
				rotation = rot;
				Vector3 p = value == null ? Vector3.one : value.lossyScale;
				localScale = new Vector3(scale.x / p.x, scale.y / p.y, scale.z / p.z);
			}
		}
		public Transform root { get { return parentValue == null ? this : parentValue.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		/// <summary>
		/// A name containing slashes is matched whole against the direct children only; Unity reads
		/// it as a path down the hierarchy.
		/// </summary>
		public Transform Find(string n) { return children.Find(c => c.gameObject.name == n); }
		public void SetSiblingIndex(int index)
		{
			if (parentValue == null) return;
			List<Transform> siblings = parentValue.children;
			siblings.Remove(this);
			// A root transform keeps its place here, whereas Unity also reorders root objects
			// within the scene.
			siblings.Insert(System.Math.Min(index, siblings.Count), this);
		}

		public Quaternion localRotation
		{
			get { return Quaternion.Euler(localEulerAngles); }
			set { localEulerAngles = value.eulerAngles; }
		}
		public Quaternion rotation
		{
			get { return parentValue == null ? localRotation : parentValue.rotation * localRotation; }
			set { localRotation = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value; }
		}
		public Vector3 eulerAngles
		{
			get { return parentValue == null ? Quaternion.Normalize(localEulerAngles) : rotation.eulerAngles; }
			set { if (parentValue == null) localEulerAngles = Quaternion.Normalize(value); else rotation = Quaternion.Euler(value); }
		}
		public Vector3 lossyScale
		{
			get { return parentValue == null ? localScale : Vector3.Scale(parentValue.lossyScale, localScale); }
		}
		public Vector3 position
		{
			get { return parentValue == null ? localPosition : parentValue.TransformPoint(localPosition); }
			set { localPosition = parentValue == null ? value : parentValue.InverseTransformPoint(value); }
		}
		public Vector3 right { get { return rotation * Vector3.right; } }

		Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(rotation) * (p - position);
			Vector3 s = lossyScale;
			return new Vector3(v.x / s.x, v.y / s.y, v.z / s.z);
		}
	}
}
