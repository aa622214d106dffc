// Stand-in for the Heyzap ads SDK (Heyzap): no network; Start makes ads available, Show prints and reports the display states.
using System;

namespace Heyzap {
	public static class HeyzapAds {
		public static bool started;
		/// <summary>
		/// Start ignores its publisher id and options.
		/// </summary>
		public static void Start(string publisherId, int options) { started = true; }
		public static void ShowMediationTestSuite() { Console.WriteLine("[ad] mediation test suite shown"); }

		// An ad shown: one line, then the display states in order to its listener ("failed" before Start).
		internal static void Show(Action<string, string> listener, string line, params string[] states) {
			if (!started) { listener("failed", "default"); return; }
			Console.WriteLine(line);
			foreach (var state in states) listener(state, "default");
		}
	}

	public static class HZIncentivizedAd {
		public delegate void AdDisplayListener(string state, string tag);
		static AdDisplayListener listener;
		public static void SetDisplayListener(AdDisplayListener l) { listener = l; }
		/// <summary>
		/// Fetch does nothing, and IsAvailable is true as soon as Start has run. In Heyzap, an ad
		/// becomes available only after a fetch has loaded one.
		/// </summary>
		public static void Fetch() { }
		public static bool IsAvailable() { return HeyzapAds.started; }
		public static void Show() {
			HeyzapAds.Show((state, tag) => listener?.Invoke(state, tag), "[ad] rewarded video shown", "show", "incentivized_result_complete", "hide");
		}
	}

	public static class HZInterstitialAd {
		public delegate void AdDisplayListener(string state, string tag);
		static AdDisplayListener listener;
		public static void SetDisplayListener(AdDisplayListener l) { listener = l; }
		public static void Fetch() { }
		public static bool IsAvailable() { return HeyzapAds.started; }
		public static void Show() {
			HeyzapAds.Show((state, tag) => listener?.Invoke(state, tag), "[ad] interstitial shown", "show", "hide");
		}
	}

	public class HZBannerShowOptions {
		public string Position;
	}

	public static class HZBannerAd {
		public delegate void AdDisplayListener(string state, string tag);
		static AdDisplayListener listener;
		static bool shown;
		public static void SetDisplayListener(AdDisplayListener l) { listener = l; }
		public static void ShowWithOptions(HZBannerShowOptions options) {
			if (!HeyzapAds.started) { listener?.Invoke("error", "default"); return; }
			shown = true;
			Console.WriteLine("[ad] banner shown at " + options.Position);
			listener?.Invoke("loaded", "default");
		}
		public static void Destroy() {
			if (shown) Console.WriteLine("[ad] banner removed");
			shown = false;
		}
	}
}
