// Stand-in for the Unity engine (UnityEngine): Host (not Unity API: the frame loop and hooks a host program and tests drive), Time, Input, KeyCode.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Host {
		/// <summary>
		/// Each Step adds exactly this much unscaled time, so deltaTime stays fixed unless
		/// timeScale changes. Unity measures the real time between frames.
		/// </summary>
		public const float FrameTime = 1f / 60f;
		public static event Action Tick;
		public static bool MouseHeld;
		public static Vector3 MousePosition;   // Input.mousePosition, in pixels
		public static HashSet<KeyCode> KeysHeld = new HashSet<KeyCode>();
		public static string GuiTap;

		internal static List<GameObject> objects = new List<GameObject>();   // live objects, scene and prefab, in creation order
		internal static List<Coroutine> routines = new List<Coroutine>();
		internal static List<(Object obj, float due)> doomed = new List<(Object, float)>();
		internal static bool building, mouseDown, mouseWasHeld;
		internal static int frame;
		static RenderTexture renderSource, renderTarget;

		public static IEnumerable<GameObject> SceneObjects { get { return objects.Where(g => !g.prefab).ToList(); } }

		public static void Reset() {
			foreach (var g in objects) {
				g.destroyed = true;
				foreach (var c in g.comps) c.destroyed = true;
			}
			objects.Clear(); routines.Clear(); doomed.Clear();
			building = mouseDown = mouseWasHeld = MouseHeld = false;
			KeysHeld.Clear(); GuiTap = null; MousePosition = Vector3.zero;
			frame = 0;
			Time.now = Time.real = 0; Time.timeScale = 1f; Time.deltaTime = FrameTime;
			if (int.TryParse(Environment.GetEnvironmentVariable("RANDOM_SEED"), out var seed)) Random.InitState(seed);
		}

		public static void BeginScene() { building = true; }

		// Awake (then OnEnable) for every active scene object; Starts follow at the next Step.
		public static void EndScene() {
			building = false;
			foreach (var g in objects.ToArray()) if (!g.prefab && g.transform.p == null) Sync(g);
		}

		public static void MakePrefab(GameObject root) {
			root.prefab = true;
			foreach (var k in root.transform.kids) MakePrefab(k.gameObject);
		}

		public static void Step() {
			frame++;
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.now += Time.deltaTime;
			Time.real += FrameTime;
			mouseDown = MouseHeld && !mouseWasHeld;
			for (bool more = true; more; ) {
				more = false;
				foreach (var b in Behaviours()) if (b.on && !b.started) { b.started = more = true; Call(b, "Start"); }
			}
			// FixedUpdate runs exactly once per Step, with the frame's deltaTime. Unity runs it
			// zero or more times per frame on its own fixed timestep.
			Each("FixedUpdate");
			Each("Update");
			foreach (var c in routines.ToArray()) {
				if (c.done) continue;
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) c.done = true;
				else if (c.Ready) c.Advance();
			}
			routines.RemoveAll(c => c.done);
			try { Tick?.Invoke(); } catch (Exception e) { Report(e); }
			Each("LateUpdate");
			Render();
			Each("OnGUI");
			// Pending destructions run after rendering and OnGUI, so a doomed object still gets
			// this frame's OnRenderImage and OnGUI. Unity completes them before rendering.
			for (int i = 0; i < doomed.Count; i++) {
				if (doomed[i].due > Time.now + 1e-6) continue;
				var o = doomed[i].obj;
				doomed.RemoveAt(i--);
				Kill(o);
			}
			mouseWasHeld = MouseHeld;
		}

		// Physics and event messages (OnTriggerEnter2D, OnCollisionEnter2D...) to each enabled MonoBehaviour of go.
		public static void Send(GameObject go, string method, object arg) {
			if (!go) return;
			foreach (var c in go.comps.ToArray())
				if (c is MonoBehaviour b && b.enabled && !b.destroyed) Call(b, method, arg);
		}

		// Nothing is drawn; image effects on enabled cameras still get their OnRenderImage call.
		static void Render() {
			foreach (var cam in objects.Where(g => !g.prefab && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).Where(c => c != null && c.enabled).ToList()) {
				if (renderSource == null) { renderSource = new RenderTexture(Screen.width, Screen.height, 24); renderTarget = new RenderTexture(Screen.width, Screen.height, 24); }
				// Each call gets the same two blank textures, made once at screen size, rather
				// than the frame's rendered image.
				foreach (var c in cam.gameObject.comps.ToArray())
					if (c is MonoBehaviour b && b.on && Method(b.GetType(), "OnRenderImage") != null) Call(b, "OnRenderImage", renderSource, renderTarget);
			}
		}

		static List<MonoBehaviour> Behaviours() {
			var l = new List<MonoBehaviour>();
			foreach (var g in objects) if (!g.prefab) foreach (var c in g.comps) if (c is MonoBehaviour b) l.Add(b);
			return l;
		}

		static void Each(string method) {
			foreach (var b in Behaviours()) if (b.on && b.started && !b.destroyed) Call(b, method);
		}

		static bool Live(GameObject g) { return !building && !g.prefab && !g.destroyed; }

		// Brings the behaviours of g and its children in line with their active state: first Awake, OnEnable, OnDisable.
		internal static void Sync(GameObject g) {
			foreach (var c in g.comps.ToArray()) if (c is MonoBehaviour b) Wake(b);
			foreach (var k in g.transform.kids.ToArray()) Sync(k.gameObject);
		}

		internal static void Wake(MonoBehaviour b) {
			var g = b.gameObject;
			if (!b.awoken && !b.destroyed && Live(g) && g.activeInHierarchy) {
				b.awoken = true;
				Call(b, "Awake");
			}
			Refresh(b);
		}

		internal static void Refresh(MonoBehaviour b, bool dying = false) {
			var g = b.gameObject;
			bool want = !dying && !b.destroyed && b.awoken && b.enabled && Live(g) && g.activeInHierarchy;
			if (want == b.on) return;
			b.on = want;
			if (!want && (dying || !g.activeInHierarchy)) b.StopAllCoroutines();
			Call(b, want ? "OnEnable" : "OnDisable");
		}

		// End-of-frame destruction: OnDisable, then OnDestroy, over the whole hierarchy.
		static void Kill(Object o) {
			if (o.destroyed) return;
			if (o is GameObject g) {
				var all = new List<GameObject>();
				Gather(g, all);
				var bs = all.SelectMany(x => x.comps.OfType<MonoBehaviour>()).ToList();
				foreach (var b in bs) Refresh(b, true);
				foreach (var b in bs) if (b.awoken) Call(b, "OnDestroy");
				foreach (var x in all) {
					x.destroyed = true;
					foreach (var c in x.comps) c.destroyed = true;
					objects.Remove(x);
				}
				if (g.transform.p != null) g.transform.p.kids.Remove(g.transform);
			} else if (o is Component c) {
				// Destroying a Transform does nothing and logs nothing here, whereas Unity logs an
				// error.
				if (c is Transform) return;
				if (c is MonoBehaviour b) {
					Refresh(b, true);
					if (b.awoken) Call(b, "OnDestroy");
				}
				c.gameObject.comps.Remove(c);
				c.destroyed = true;
			} else {
				o.destroyed = true;
			}
		}

		static void Gather(GameObject g, List<GameObject> all) {
			all.Add(g);
			foreach (var k in g.transform.kids) Gather(k.gameObject, all);
		}

		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static MethodInfo Method(Type t, string name) {
			if (methods.TryGetValue((t, name), out var m)) return m;
			for (var k = t; m == null && k != null && k != typeof(MonoBehaviour); k = k.BaseType)
				m = k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
			return methods[(t, name)] = m;
		}

		// Invokes a message method found by name (private ones too); an IEnumerator result runs as a coroutine.
		static void Call(MonoBehaviour b, string name, params object[] args) {
			var m = Method(b.GetType(), name);
			if (m == null) return;
			try {
				var r = m.Invoke(b, m.GetParameters().Length == 0 ? null : args);
				if (r is IEnumerator e) b.StartCoroutine(e);
			} catch (Exception e) {
				Report(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e);
			}
		}

		// As in Unity, an exception in one script is logged and the frame goes on.
		internal static void Report(Exception e) { Console.WriteLine("[exception] " + e); }
	}

	public static class Time {
		internal static double now, real;
		public static float deltaTime { get; internal set; } = Host.FrameTime;
		public static float time { get { return (float) now; } }
		/// <summary>
		/// Grows by FrameTime per Step, not by wall-clock time as in Unity.
		/// </summary>
		public static float realtimeSinceStartup { get { return (float) real; } }
		public static float timeScale { get; set; } = 1f;
	}

	public static class Input {
		/// <summary>
		/// Only button 0 can be held here, while Unity also reports the right and middle buttons.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && Host.MouseHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && Host.mouseDown; }
		public static bool GetKey(KeyCode key) { return Host.KeysHeld.Contains(key); }
		public static Vector3 mousePosition { get { return Host.MousePosition; } }
	}

	public enum KeyCode { Space = 32 }
}
