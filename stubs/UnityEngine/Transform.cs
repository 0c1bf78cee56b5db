// Stand-in for the engine's (Unity 4) Transform: hierarchy, local and world position, rotation and scale with
// real maths, Find/FindChild/GetChild and enumeration. Find of a path that nobody made, or GetChild past a placeholder's
// children, makes it blank.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Keeps a parent link and an ordered child list for each transform and gets world position,
	/// rotation and scale by walking up the parent chain. Unlike Unity, lossyScale here is a plain
	/// per-axis product of the local scales that ignores any rotation.
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		private Transform mParent;
		internal readonly List<Transform> mChildren = new List<Transform>();
		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return mParent; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			Vector3 scale = lossyScale;
			bool wasActive = gameObject.activeInHierarchy;
			if (mParent != null)
			{
				mParent.mChildren.Remove(this);
			}
			mParent = p;
			if (p != null)
			{
				p.mChildren.Add(this);
			}
			Engine.ParentChanged(gameObject, wasActive);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
		}

		internal void Attach(Transform p) { mParent = p; p.mChildren.Add(this); }

		private static float Div(float a, float b) { return b == 0f ? a : a / b; }

		public Transform root { get { Transform t = this; while (t.mParent != null) t = t.mParent; return t; } }
		public int childCount { get { return mChildren.Count; } }
		/// <summary>The i-th child; a placeholder is given blank children up to it.</summary>
		public Transform GetChild(int i)
		{
			while (gameObject.isPlaceholder && mChildren.Count <= i)
			{
				Find("Child" + mChildren.Count);
			}
			return mChildren[i];
		}
		public IEnumerator GetEnumerator() { return mChildren.ToArray().GetEnumerator(); }
		public int GetSiblingIndex() { return mParent == null ? 0 : mParent.mChildren.IndexOf(this); }
		public void SetAsLastSibling() { if (mParent != null) { mParent.mChildren.Remove(this); mParent.mChildren.Add(this); } }
		public bool IsChildOf(Transform p) { for (Transform t = this; t != null; t = t.mParent) if (t == p) return true; return false; }
		public void DetachChildren() { foreach (Transform c in mChildren.ToArray()) c.parent = null; }

		internal IEnumerable<Transform> AllDescendants()
		{
			yield return this;
			foreach (Transform c in mChildren.ToArray())
			{
				foreach (Transform d in c.AllDescendants())
				{
					yield return d;
				}
			}
		}

		/// <summary>Finds a child by a name or a path of names; a path that nobody made is made blank, under this transform.</summary>
		public Transform Find(string path)
		{
			Transform found = FindNoFill(path);
			if (found != null || string.IsNullOrEmpty(path))
			{
				return found;
			}
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				Transform next = t.FindNoFill(part);
				if (next == null)
				{
					GameObject go = new GameObject(part) { isPlaceholder = true, layer = gameObject.layer };
					go.transform.SetParent(t, false);
					next = go.transform;
				}
				t = next;
			}
			return t;
		}

		internal Transform FindNoFill(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.mChildren)
				{
					if (c.name == part && !c.mDestroyed)
					{
						next = c;
						break;
					}
				}
				if (next == null)
				{
					return null;
				}
				t = next;
			}
			return t;
		}

		public Transform FindChild(string path) { return Find(path); }

		public Vector3 lossyScale
		{
			get { Vector3 s = localScale; for (Transform p = mParent; p != null; p = p.mParent) s = Vector3.Scale(s, p.localScale); return s; }
		}

		public Quaternion rotation
		{
			get { return mParent == null ? localRotation : mParent.rotation * localRotation; }
			set { localRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
		}

		public Vector3 position
		{
			get { return mParent == null ? localPosition : mParent.TransformPoint(localPosition); }
			set { localPosition = mParent == null ? value : mParent.InverseTransformPoint(value); }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 TransformPoint(float x, float y, float z) { return TransformPoint(new Vector3(x, y, z)); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(rotation) * (p - position);
			Vector3 s = lossyScale;
			return new Vector3(Div(l.x, s.x), Div(l.y, s.y), Div(l.z, s.z));
		}
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
		public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }

		public void Translate(Vector3 d) { Translate(d, Space.Self); }
		public void Translate(Vector3 d, Space space) { position += space == Space.Self ? TransformDirection(d) : d; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
		public void Rotate(Vector3 euler) { Rotate(euler, Space.Self); }
		public void Rotate(Vector3 euler, Space space)
		{
			Quaternion q = Quaternion.Euler(euler);
			if (space == Space.Self) localRotation = localRotation * q; else rotation = q * rotation;
		}
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
		public void Rotate(Vector3 axis, float angle) { Rotate(axis, angle, Space.Self); }
		public void Rotate(Vector3 axis, float angle, Space space)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			if (space == Space.Self) localRotation = localRotation * q; else rotation = q * rotation;
		}
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
		public void LookAt(Vector3 target) { LookAt(target, Vector3.up); }
		public void LookAt(Vector3 target, Vector3 up) { Vector3 d = target - position; if (d.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(d, up); }
		public void LookAt(Transform target) { LookAt(target.position); }
	}

	/// <summary>
	/// RectTransform adds nothing to Transform in this stub, unlike Unity, whose RectTransform
	/// carries anchors, pivot and size.
	/// </summary>
	public class RectTransform : Transform { }
}
