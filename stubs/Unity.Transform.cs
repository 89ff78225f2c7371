// Stand-in for the Unity engine (UnityEngine): Transform and RectTransform hierarchy and positions.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class Transform : Component, IEnumerable
	{
		/// <summary>
		/// Each transform keeps its parent, an ordered child list and local values, and derives
		/// world values from them. World position and scale use only the parents' offsets and
		/// scales, leaving out their rotation. World rotation adds Euler angles. So results differ
		/// from Unity's whenever a parent is rotated.
		/// </summary>
		internal readonly List<Transform> children = new List<Transform>();
		Transform _parent;
		public Vector3 localPosition = Vector3.zero;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent { get { return _parent; } set { SetParent(value, true); } }
		public Transform root { get { var t = this; while (t._parent != null) t = t._parent; return t; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.position + Vector3.Scale(_parent.lossyScale, localPosition); }
			set { localPosition = _parent == null ? value : Vector3.Scale(value - _parent.position, Inverse(_parent.lossyScale)); }
		}
		public Vector3 lossyScale { get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); } }
		public Quaternion rotation
		{
			get { return _parent == null ? localRotation : Quaternion.Euler(_parent.rotation.eulerAngles + localRotation.eulerAngles); }
			set { localRotation = _parent == null ? value : Quaternion.Euler(value.eulerAngles - _parent.rotation.eulerAngles); }
		}
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

		static Vector3 Inverse(Vector3 s) { return new Vector3(s.x == 0 ? 0 : 1 / s.x, s.y == 0 ? 0 : 1 / s.y, s.z == 0 ? 0 : 1 / s.z); }

		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			bool was = gameObject.activeInHierarchy;
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			SetParentRaw(p);
			if (worldPositionStays)
			{
				position = pos;
				localScale = _parent == null ? scale : Vector3.Scale(scale, Inverse(_parent.lossyScale));
				rotation = rot;
			}
			bool now = gameObject.activeInHierarchy;
			if (was != now) Engine.ActivationChanged(gameObject, now);
		}

		internal void SetParentRaw(Transform p)
		{
			if (_parent != null) _parent.children.Remove(this);
			else Engine.roots.Remove(gameObject);
			_parent = p;
			if (p != null) p.children.Add(this);
			else if (!gameObject.isAsset && !gameObject.destroyed) Engine.roots.Add(gameObject);
		}

		/// <summary>A child by name or by "a/b" path (inactive ones included).</summary>
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (var part in path.Split('/'))
			{
				Transform next = null;
				foreach (var ch in t.children) if (ch.gameObject.name == part && !ch.gameObject.destroyed) { next = ch; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}

		public int GetSiblingIndex() { return _parent == null ? 0 : _parent.children.IndexOf(this); }
		public void SetSiblingIndex(int index)
		{
			if (_parent == null) return;
			_parent.children.Remove(this);
			_parent.children.Insert(System.Math.Min(index, _parent.children.Count), this);
		}
		public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }
	}

	public partial class RectTransform : Transform
	{
		public Vector2 sizeDelta;
		public Vector2 anchoredPosition { get { return new Vector2(localPosition.x, localPosition.y); } set { localPosition = new Vector3(value.x, value.y, localPosition.z); } }
	}
}
