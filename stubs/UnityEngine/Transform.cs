// Stand-in for the Unity engine (UnityEngine.Transform): a parent/child hierarchy whose world values compose the parents' translation, rotation and scale.
using System.Collections.Generic;

namespace UnityEngine {
	public class Transform : Component {
		internal Vector3 lp, ls = Vector3.one;
		internal Quaternion lr = Quaternion.identity;
		internal Transform p;
		internal List<Transform> kids = new List<Transform>();

		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Quaternion localRotation { get { return lr; } set { lr = Norm(value); } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }
		public Vector3 localEulerAngles { get { return lr.eulerAngles; } set { lr = Quaternion.Euler(value); } }

		public Vector3 position {
			get { return p == null ? lp : p.TransformPoint(lp); }
			set { lp = p == null ? value : p.InverseTransformPoint(value); }
		}
		public Quaternion rotation {
			get { return p == null ? lr : p.rotation * lr; }
			set { lr = Norm(p == null ? value : Quaternion.Inverse(p.rotation) * value); }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		/// <summary>
		/// Multiplies local scales down the parent chain and ignores rotation; Unity derives
		/// lossyScale from the world matrix, so rotated, non-uniformly scaled parents give
		/// different results.
		/// </summary>
		public Vector3 lossyScale { get { return p == null ? ls : Vector3.Scale(p.lossyScale, ls); } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 TransformPoint(Vector3 v) {
			var q = lp + lr * Vector3.Scale(ls, v);
			return p == null ? q : p.TransformPoint(q);
		}
		public Vector3 InverseTransformPoint(Vector3 v) {
			if (p != null) v = p.InverseTransformPoint(v);
			return Div(Quaternion.Inverse(lr) * (v - lp), ls);
		}

		// Setting the parent keeps the world position, rotation and (approximately) scale, as Unity does.
		public Transform parent { get { return p; } set { SetParent(value); } }
		public void SetParent(Transform parent, bool worldPositionStays = true) {
			if (!parent) parent = null;
			if (ReferenceEquals(parent, p)) return;
			Vector3 wp = position, ws = lossyScale;
			Quaternion wr = rotation;
			if (p != null) p.kids.Remove(this);
			p = parent;
			if (p != null) p.kids.Add(this);
			if (worldPositionStays) {
				position = wp;
				rotation = wr;
				ls = p == null ? ws : Div(ws, p.lossyScale);
			}
			Host.Sync(gameObject);
		}

		public int childCount { get { return kids.Count; } }
		/// <summary>
		/// An index out of range throws the list's ArgumentOutOfRangeException here, where Unity
		/// throws a UnityException.
		/// </summary>
		public Transform GetChild(int index) { return kids[index]; }

		static Vector3 Div(Vector3 a, Vector3 b) {
			return new Vector3(b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z);
		}
		static Quaternion Norm(Quaternion q) {
			var n = Mathf.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return n < 1e-6f ? Quaternion.identity : new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
		}
	}
}
