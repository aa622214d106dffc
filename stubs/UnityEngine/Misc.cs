// Stand-in for the Unity engine (UnityEngine, .UI, .EventSystems, .Events): Application, Debug, Screen, GUI, the Android bridge, UI graphics and pointer events; outward actions print a line.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public static class Application {
		public static int targetFrameRate = -1;

		// SAVE_DIR, else ./save; created if missing.
		public static string persistentDataPath {
			get {
				var dir = Environment.GetEnvironmentVariable("SAVE_DIR");
				dir = Path.GetFullPath(string.IsNullOrEmpty(dir) ? "save" : dir);
				Directory.CreateDirectory(dir);
				return dir;
			}
		}

		// SYSTEM_LANGUAGE names a SystemLanguage member; English by default.
		public static SystemLanguage systemLanguage {
			get { return Enum.TryParse(Environment.GetEnvironmentVariable("SYSTEM_LANGUAGE"), true, out SystemLanguage l) ? l : SystemLanguage.English; }
		}

		public static void OpenURL(string url) { Console.WriteLine("[url] " + url); }
	}

	public enum SystemLanguage {
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish,
		French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian,
		Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese,
		ChineseSimplified, ChineseTraditional, Unknown
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("[error] " + message); }
	}

	public static class Screen {
		/// <summary>
		/// Fixed at 1080 by 1920 pixels, while in Unity both follow the actual device screen or
		/// window.
		/// </summary>
		public static int width { get { return 1080; } }
		public static int height { get { return 1920; } }
	}

	public static class GUI {
		// True when the host taps this label (Host.GuiTap), which is then cleared.
		public static bool Button(Rect position, string text) {
			if (Host.GuiTap != text) return false;
			Host.GuiTap = null;
			return true;
		}
	}

	// A plain bridge: each Java call prints "[android] ..."; results are symbolic objects named after the call.
	public class AndroidJavaObject {
		internal string id;
		internal AndroidJavaObject(string id, bool quiet) { this.id = id; }
		public AndroidJavaObject(string className, params object[] args) { id = className; Console.WriteLine("[android] new " + className + List(args)); }

		public void Call(string methodName, params object[] args) { Log(methodName + List(args)); }
		public T Call<T>(string methodName, params object[] args) { return Result<T>(Log(methodName + List(args))); }
		public T CallStatic<T>(string methodName, params object[] args) { return Result<T>(Log(methodName + List(args))); }
		public T GetStatic<T>(string fieldName) { return Result<T>(Log(fieldName)); }

		string Log(string member) {
			var s = id + "." + member;
			Console.WriteLine("[android] " + s);
			return s;
		}
		static string List(object[] args) { return "(" + string.Join(", ", args.Select(a => a is AndroidJavaObject o ? o.id : a)) + ")"; }
		static T Result<T>(string s) {
			if (typeof(T) == typeof(string)) return (T) (object) s;
			// Any other result type, such as int or bool, comes back as its default (0, false),
			// where Unity returns the value from Java.
			return typeof(T) == typeof(AndroidJavaObject) ? (T) (object) new AndroidJavaObject(s, true) : default(T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(className, true) { }
	}
}

namespace UnityEngine.UI {
	public class Graphic : MonoBehaviour {
		public Color color = Color.white;
		[SerializeField] Material m_Material;
		/// <summary>
		/// With no material set, this makes, stores and returns a new white Material. Unity's
		/// Graphic returns its shared default material and stores nothing.
		/// </summary>
		public Material material { get { if (!m_Material) m_Material = new Material(); return m_Material; } set { m_Material = value; } }
	}
	public class Text : Graphic { }
	public class Image : Graphic { }
}

namespace UnityEngine.EventSystems {
	public class PointerEventData { }
	public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
}

namespace UnityEngine.Events {
	public delegate void UnityAction();
}
