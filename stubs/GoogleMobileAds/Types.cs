// Stand-in for Google Mobile Ads (GoogleMobileAds.Api): empty types the interface files name.
namespace GoogleMobileAds.Api {
	public class AdRequest { }
	public class AdSize { }
	public enum AdPosition { }
	public class AdFailedToLoadEventArgs : System.EventArgs { }
	public class CustomNativeEventArgs : System.EventArgs { }
}
