// Stand-in for the Unity engine's Transform and RectTransform: a hierarchy with positions and scales.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public partial class Transform : Component, IEnumerable {
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get { return parentTransform; } set { SetParent(value, true); } }
		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }
		/// <summary>
		/// up and right are fixed world axes in this stub; in Unity they turn with the transform's
		/// rotation.
		/// </summary>
		public Vector3 up { get { return Vector3.up; } }
		public Vector3 right { get { return Vector3.right; } }

		public Vector3 lossyScale {
			get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
		}
		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}
		/// <summary>
		/// TransformPoint here only scales and offsets, with no rotation, whereas Unity also
		/// applies the transform's rotation.
		/// </summary>
		public Vector3 TransformPoint(Vector3 p) { return position + Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p) {
			Vector3 s = lossyScale, d = p - position;
			return new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
		}

		public void SetParent(Transform newParent) { SetParent(newParent, true); }
		/// <summary>
		/// With worldPositionStays, this stub keeps only the world position and leaves localScale
		/// unchanged; Unity also keeps world rotation and scale.
		/// </summary>
		public void SetParent(Transform newParent, bool worldPositionStays) {
			Vector3 world = position;
			bool was = gameObject.activeInHierarchy;
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = newParent;
			if (newParent != null) { newParent.children.Add(this); gameObject.scene = newParent.gameObject.scene; }
			if (worldPositionStays) position = world;
			bool now = gameObject.activeInHierarchy;
			if (was != now) Engine.ActivationChanged(gameObject, now);
		}

		/** Finds a child, active or not, by name or by a path of names separated by '/'. */
		public Transform Find(string path) {
			Transform t = this;
			foreach (string part in path.Split('/')) {
				t = t.children.Find(c => !c.destroyed && c.gameObject.name == part);
				if (t == null) return null;
			}
			return t;
		}
		public Transform FindChild(string path) { return Find(path); }
	}

	public partial class RectTransform : Transform {
		public enum Axis { Horizontal, Vertical }
		public Vector2 sizeDelta = new Vector2(100, 100);
		public Vector2 pivot = new Vector2(0.5f, 0.5f);
		public Vector2 anchoredPosition { get { return localPosition; } set { localPosition = new Vector3(value.x, value.y, localPosition.z); } }
		/** The size of the rectangle, around its pivot (anchors are taken as together, so the size is sizeDelta). */
		public Rect rect { get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); } }
		public Vector2 offsetMin {
			get { return anchoredPosition - Vector2.Scale(sizeDelta, pivot); }
			set { Vector2 max = offsetMax; sizeDelta = max - value; anchoredPosition = value + Vector2.Scale(sizeDelta, pivot); }
		}
		public Vector2 offsetMax {
			get { return anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - pivot); }
			set { Vector2 min = offsetMin; sizeDelta = value - min; anchoredPosition = min + Vector2.Scale(sizeDelta, pivot); }
		}
		public void SetSizeWithCurrentAnchors(Axis axis, float size) {
			if (axis == Axis.Horizontal) sizeDelta.x = size; else sizeDelta.y = size;
		}
	}
}
