// Plain stand-in of Unity's Transform and RectTransform: a parent/child tree holding positions,
// rotations, scales and sizes as plain values (a world position is the parent's plus the local offset).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Transform : Component, IEnumerable {
		[NonSerialized] internal Transform parentTransform;
		[NonSerialized] internal readonly List<Transform> children = new List<Transform>();
		private Vector3 localPos;
		private Quaternion localRot = Quaternion.identity;
		private Vector3 scale = Vector3.one;

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
		public Vector3 localScale { get { return scale; } set { scale = value; } }
		public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRot = Quaternion.Euler(value); } }

		public Vector3 position {
			get { return parentTransform == null ? localPos : parentTransform.TransformPoint(localPos); }
			set { localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
			set { localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

		public Vector3 lossyScale { get { return parentTransform == null ? scale : Vector3.Scale(parentTransform.lossyScale, scale); } }

		/// <summary>
		/// Only adds this transform's world position and ignores rotation and scale, unlike Unity,
		/// which applies both.
		/// </summary>
		public Vector3 TransformPoint(Vector3 position) { return this.position + position; }
		public Vector3 InverseTransformPoint(Vector3 position) { return position - this.position; }

		public Transform parent { get { return parentTransform; } set { SetParent(value); } }

		public Transform root { get { Transform t = this; while (t.parentTransform != null) t = t.parentTransform; return t; } }

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		public bool IsChildOf(Transform parent) {
			for (Transform t = this; t != null; t = t.parentTransform) if (t == parent) return true;
			return false;
		}

		public void SetParent(Transform parent) { SetParent(parent, true); }

		public void SetParent(Transform parent, bool worldPositionStays) {
			if (parent == parentTransform) return;
			if (parent != null && parent.IsChildOf(this)) { Debug.LogError("Cannot make " + name + " a child of its own child " + parent.name); return; }
			Vector3 worldPos = position;
			Quaternion worldRot = rotation;
			EngineRuntime.changeActivation(gameObject, () => {
				attachTo(parent);
				// Only world position and rotation are kept; with worldPositionStays, Unity also
				// adjusts localScale to keep the world scale.
				if (worldPositionStays) { position = worldPos; rotation = worldRot; }
			});
		}

		// Moves this transform under the parent (last sibling) without any life cycle.
		internal void attachTo(Transform parent) {
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = parent;
			if (parent != null) parent.children.Add(this);
		}

		public Transform Find(string n) {
			Transform t = this;
			foreach (string part in n.Split('/')) {
				Transform next = null;
				foreach (Transform child in t.children) if (child.name == part) { next = child; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}

		public int GetSiblingIndex() { return parentTransform == null ? 0 : parentTransform.children.IndexOf(this); }

		public void SetSiblingIndex(int index) {
			if (parentTransform == null) return;
			List<Transform> list = parentTransform.children;
			list.Remove(this);
			list.Insert(Math.Max(0, Math.Min(index, list.Count)), this);
		}

		public void SetAsFirstSibling() { SetSiblingIndex(0); }

		public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		internal virtual void copyFrom(Transform source) {
			localPos = source.localPos;
			localRot = source.localRot;
			scale = source.scale;
		}
	}

	public class RectTransform : Transform {
		private Vector2 size = new Vector2(100, 100);
		private Vector2 anchorLow = new Vector2(0.5f, 0.5f), anchorHigh = new Vector2(0.5f, 0.5f), pivotPoint = new Vector2(0.5f, 0.5f);

		public Vector2 sizeDelta { get { return size; } set { size = value; } }
		public Vector2 anchorMin { get { return anchorLow; } set { anchorLow = value; } }
		public Vector2 anchorMax { get { return anchorHigh; } set { anchorHigh = value; } }
		public Vector2 pivot { get { return pivotPoint; } set { pivotPoint = value; } }

		/// <summary>
		/// Anchors take no part here: anchoredPosition is the local position and sizeDelta is the
		/// whole size, whereas Unity measures both from the anchors in the parent's rect.
		/// </summary>
		public Vector2 anchoredPosition {
			get { return localPosition; }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}

		public Rect rect { get { return new Rect(-pivotPoint.x * size.x, -pivotPoint.y * size.y, size.x, size.y); } }

		public Vector2 offsetMin {
			get { return anchoredPosition - Vector2.Scale(size, pivotPoint); }
			set { Vector2 max = offsetMax; setEdges(value, max); }
		}

		public Vector2 offsetMax {
			get { return anchoredPosition + Vector2.Scale(size, Vector2.one - pivotPoint); }
			set { Vector2 min = offsetMin; setEdges(min, value); }
		}

		private void setEdges(Vector2 min, Vector2 max) {
			size = max - min;
			anchoredPosition = min + Vector2.Scale(size, pivotPoint);
		}

		internal override void copyFrom(Transform source) {
			base.copyFrom(source);
			RectTransform r = source as RectTransform;
			if (r == null) return;
			size = r.size;
			anchorLow = r.anchorLow;
			anchorHigh = r.anchorHigh;
			pivotPoint = r.pivotPoint;
		}
	}

	// A screen point in a rectangle's space: the scene canvas is centred on the screen, as an overlay canvas is.
	public static class RectTransformUtility {
		/// <summary>
		/// The camera is ignored and the answer is always true; Unity uses the camera and answers
		/// false when the point cannot be mapped onto the rectangle.
		/// </summary>
		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint) {
			localPoint = rect.InverseTransformPoint(screenPoint - new Vector2(Screen.width, Screen.height) / 2);
			return true;
		}
	}
}
