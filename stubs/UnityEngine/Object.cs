// Stand-in for the Unity engine (UnityEngine): Object, GameObject, Component, Behaviour, MonoBehaviour, coroutines and attributes in a plain headless runtime, not Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine {
	public class Object {
		string _name;
		internal bool destroyed;

		public string name {
			get { return this is Component c ? ((Object) c.gameObject)._name : _name; }
			set { if (this is Component c) ((Object) c.gameObject)._name = value; else _name = value; }
		}

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		// A destroyed object compares equal to null and converts to false, as in Unity.
		static bool Dead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b) { bool an = Dead(a), bn = Dead(b); return an || bn ? an && bn : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !Dead(o); }

		// Takes effect at the end of the frame (or t seconds of game time later).
		public static void Destroy(Object obj, float t = 0f) {
			if (!Dead(obj)) Host.doomed.Add((obj, Time.time + t));
		}

		public static T Instantiate<T>(T original) where T : Object {
			var t = original is GameObject g ? g.transform : original is Component c ? c.transform : null;
			return t == null ? Clone(original) : Instantiate(original, t.position, t.rotation);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
			var copy = Clone(original);
			var root = copy is GameObject g ? g : ((Component) (Object) copy).gameObject;
			root.transform.localPosition = position;
			root.transform.localRotation = rotation;
			Host.Sync(root);
			return copy;
		}

		// Copies the hierarchy; references into it point at the copies, others stay.
		static T Clone<T>(T original) where T : Object {
			var src = original is GameObject g ? g : original is Component c ? c.gameObject : null;
			// An Object without a transform, such as a Material, is copied by MemberwiseClone, so
			// reference fields like a Material's property table stay shared with the original.
			// Unity's Instantiate gives such an asset an independent copy.
			if (src == null) { var o = (Object) original.MemberwiseClone(); o._name += "(Clone)"; return (T) o; }
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var root = CloneTree(src, null, map);
			root.name = src.name + "(Clone)";
			foreach (var pair in new List<KeyValuePair<object, object>>(map))
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
			return (T) map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map) {
			var go = new GameObject(src.name) { layer = src.layer, tag = src.tag };
			go.active = src.active;
			Transform s = src.transform, t = go.transform;
			t.lp = s.lp; t.lr = s.lr; t.ls = s.ls; t.p = parent;
			if (parent != null) parent.kids.Add(t);
			map[src] = go; map[s] = t;
			foreach (var c in src.comps)
				if (!(c is Transform)) map[c] = go.Attach((Component) Activator.CreateInstance(c.GetType()));
			foreach (var k in s.kids) CloneTree(k.gameObject, t, map);
			return go;
		}

		// Unity's serialisation rule: public or [SerializeField] fields of serialisable types.
		static void CopyFields(object src, object dst, Dictionary<object, object> map) {
			for (var t = src.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly && Serial(f.FieldType))
						f.SetValue(dst, Copy(f.GetValue(src), map));
		}

		static bool Serial(Type t) {
			// Every value type passes, including structs without [Serializable], which Unity's
			// serialiser skips.
			if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return Serial(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serial(t.GetGenericArguments()[0]);
			// Plain classes count only when marked [Serializable] and declared in the same
			// assembly as these stubs. Unity takes [Serializable] classes from any script
			// assembly.
			return t.IsClass && t.Assembly == typeof(Object).Assembly && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t);
		}

		static object Copy(object v, Dictionary<object, object> map) {
			if (v == null || v is string || v.GetType().IsValueType) return v;
			if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
			if (v is Array a) {
				var n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(Copy(a.GetValue(i), map), i);
				return n;
			}
			if (v is IList l) {
				var n = (IList) Activator.CreateInstance(v.GetType());
				foreach (var e in l) n.Add(Copy(e, map));
				return n;
			}
			var t = v.GetType();
			var copy = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
				? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
			CopyFields(v, copy, map);
			return copy;
		}
	}

	public sealed class GameObject : Object {
		internal List<Component> comps = new List<Component>();
		internal bool active = true, prefab;
		public int layer;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) {
			this.name = name;
			transform = Attach(new Transform());
			Host.objects.Add(this);
		}

		internal T Attach<T>(T c) where T : Component { c.go = this; comps.Add(c); return c; }

		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy { get { return active && (transform.p == null || transform.p.gameObject.activeInHierarchy); } }

		public void SetActive(bool value) {
			if (active == value) return;
			active = value;
			Host.Sync(this);
		}

		public T AddComponent<T>() where T : Component { return (T) AddComponent(typeof(T)); }
		public Component AddComponent(Type type) {
			var c = Attach((Component) Activator.CreateInstance(type));
			if (c is MonoBehaviour b) Host.Wake(b);
			return c;
		}

		public T GetComponent<T>() {
			foreach (var c in comps) if (c is T t) return t;
			return default(T);
		}
		public T[] GetComponents<T>() {
			var l = new List<T>();
			foreach (var c in comps) if (c is T t) l.Add(t);
			return l.ToArray();
		}
		// Depth first over this object and its children; only active objects unless includeInactive.
		public T GetComponentInChildren<T>(bool includeInactive = false) {
			var all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
			var l = new List<T>();
			Collect(this, includeInactive, l);
			return l.ToArray();
		}
		static void Collect<T>(GameObject g, bool inactive, List<T> l) {
			if (!inactive && !g.activeInHierarchy) return;
			foreach (var c in g.comps) if (c is T t) l.Add(t);
			foreach (var k in g.transform.kids) Collect(k.gameObject, inactive, l);
		}
	}

	public class Component : Object {
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return go.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }
	}

	public class Behaviour : Component {
		[SerializeField] bool m_Enabled = true;
		public bool enabled {
			get { return m_Enabled; }
			set { m_Enabled = value; if (this is MonoBehaviour b && go != null) Host.Refresh(b); }
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, on, started;   // Awake called; OnEnable delivered (and no OnDisable since); Start called

		public Coroutine StartCoroutine(IEnumerator routine) {
			if (!gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = this };
			c.stack.Push(routine);
			c.Advance();
			if (!c.done) Host.routines.Add(c);
			return c;
		}
		public void StopAllCoroutines() { foreach (var c in Host.routines) if (c.owner == this) c.done = true; }

		public static void print(object message) { Debug.Log(message); }
	}

	public sealed class Coroutine {
		internal MonoBehaviour owner;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		int frame;
		double until;
		Coroutine wait;

		internal bool Ready { get { return Host.frame > frame && (wait == null || wait.done) && Time.now >= until - 1e-6; } }

		// Runs to the next yield: null = next frame, WaitForSeconds = game time, IEnumerator = nested, Coroutine = until it ends.
		internal void Advance() {
			try {
				while (stack.Count > 0) {
					var e = stack.Peek();
					if (!e.MoveNext()) { stack.Pop(); continue; }
					var y = e.Current;
					frame = Host.frame; until = 0; wait = null;
					if (y is IEnumerator n) { stack.Push(n); continue; }
					if (y is Coroutine c) wait = c;
					else if (y is WaitForSeconds w) until = Time.now + w.seconds;
					return;
				}
			} catch (Exception ex) {
				Host.Report(ex);
			}
			done = true;
		}
	}

	public sealed class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	/// <summary>
	/// Nothing in this runtime reads it, while in Unity it lets the script run in the editor
	/// outside Play mode.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
}
