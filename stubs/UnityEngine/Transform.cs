// Stand-in for the Unity engine's Transform and RectTransform, written for this project:
// a parent/child tree of local position, rotation and scale, with world values computed from it.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { World, Self }

	public class Transform : Component, IEnumerable
	{
		internal Transform parentValue;
		internal readonly List<Transform> children = new List<Transform> ();
		Vector3 localPos;
		Quaternion localRot = Quaternion.identity;
		Vector3 localScl = Vector3.one;

		internal void CopyFrom (Transform other)
		{
			localPos = other.localPos; localRot = other.localRot; localScl = other.localScl;
			parentValue = other.parentValue;
			if (parentValue != null) parentValue.children[parentValue.children.IndexOf (other)] = this;
			children.AddRange (other.children);
			foreach (Transform c in children) c.parentValue = this;
		}

		public Transform parent { get { return parentValue; } set { SetParent (value, true); } }
		public Transform root { get { Transform t = this; while (t.parentValue != null) t = t.parentValue; return t; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) { return children[index]; }
		public IEnumerator GetEnumerator () { return children.ToArray ().GetEnumerator (); }
		public bool IsChildOf (Transform p)
		{
			for (Transform t = this; t != null; t = t.parentValue) if (t == p) return true;
			return false;
		}

		public void SetParent (Transform p) { SetParent (p, true); }
		public void SetParent (Transform p, bool worldPositionStays)
		{
			if (ReferenceEquals (p, parentValue)) return;
			Vector3 pos = position; Quaternion rot = rotation; Vector3 scl = lossyScale;
			bool wasActive = gameObject.activeInHierarchy;
			if (parentValue != null) parentValue.children.Remove (this);
			parentValue = p;
			if (p != null) p.children.Add (this);
			if (worldPositionStays)
			{
				position = pos; rotation = rot;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				localScl = new Vector3 (Div (scl.x, ps.x), Div (scl.y, ps.y), Div (scl.z, ps.z));
			}
			Engine.ParentChanged (gameObject, wasActive);
		}
		static float Div (float a, float b) { return b == 0f ? a : a / b; }

		public Transform Find (string n)
		{
			Transform t = this;
			foreach (string part in n.Split ('/'))
			{
				Transform next = null;
				foreach (Transform c in t.children) if (c.name == part) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
		public Vector3 localScale { get { return localScl; } set { localScl = value; } }
		public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRot = Quaternion.Euler (value); } }

		public Vector3 position
		{
			get { return parentValue == null ? localPos : parentValue.TransformPoint (localPos); }
			set { localPos = parentValue == null ? value : parentValue.InverseTransformPoint (value); }
		}
		public Quaternion rotation
		{
			get { return parentValue == null ? localRot : parentValue.rotation * localRot; }
			set { localRot = parentValue == null ? value : Quaternion.Inverse (parentValue.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler (value); } }
		public Vector3 lossyScale
		{
			// Scales are multiplied axis by axis with no regard to rotation, so under a rotated,
			// unevenly scaled parent this can differ from Unity's lossyScale; TransformPoint and
			// InverseTransformPoint build on it.
			get { return parentValue == null ? localScl : Vector3.Scale (parentValue.lossyScale, localScl); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation (value); } }
		public Vector3 right { get { return rotation * Vector3.right; } set { rotation = Quaternion.FromToRotation (Vector3.right, value); } }
		public Vector3 up { get { return rotation * Vector3.up; } set { rotation = Quaternion.FromToRotation (Vector3.up, value); } }

		public Vector3 TransformPoint (Vector3 p) { return position + rotation * Vector3.Scale (lossyScale, p); }
		public Vector3 TransformDirection (Vector3 d) { return rotation * d; }
		public Vector3 InverseTransformPoint (Vector3 p)
		{
			Vector3 s = lossyScale;
			Vector3 l = Quaternion.Inverse (rotation) * (p - position);
			return new Vector3 (Div (l.x, s.x), Div (l.y, s.y), Div (l.z, s.z));
		}

		public void Rotate (Vector3 eulers) { Rotate (eulers, Space.Self); }
		public void Rotate (Vector3 eulers, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler (eulers);
			if (relativeTo == Space.Self) localRot = localRot * q;
			else rotation = q * rotation;
		}
		public void Rotate (float x, float y, float z) { Rotate (new Vector3 (x, y, z), Space.Self); }
		public void RotateAround (Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis (angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		public void LookAt (Transform target) { LookAt (target.position, Vector3.up); }
		public void LookAt (Transform target, Vector3 worldUp) { LookAt (target.position, worldUp); }
		public void LookAt (Vector3 worldPosition) { LookAt (worldPosition, Vector3.up); }
		public void LookAt (Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 dir = worldPosition - position;
			if (dir.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation (dir, worldUp);
		}
	}

	public class RectTransform : Transform
	{
		/// <summary>
		/// A plain field, not tied to localPosition as in Unity, so setting either one leaves the
		/// other as it was.
		/// </summary>
		public Vector2 anchoredPosition;
		public Vector2 sizeDelta = new Vector2 (100f, 100f);
		public Vector2 anchorMin = new Vector2 (0.5f, 0.5f);
		public Vector2 anchorMax = new Vector2 (0.5f, 0.5f);
		public Vector2 pivot = new Vector2 (0.5f, 0.5f);
		/// <summary>
		/// Built from sizeDelta and pivot alone, while Unity also adds the parent's size times
		/// anchorMax minus anchorMin, so with stretched anchors the two differ; sizeDelta (100, 50)
		/// with pivot (0.5, 0.5) gives x -50, y -25, width 100, height 50.
		/// </summary>
		public Rect rect { get { return new Rect (-sizeDelta.x * pivot.x, -sizeDelta.y * pivot.y, sizeDelta.x, sizeDelta.y); } }
	}
}
