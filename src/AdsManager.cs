/*
 * Holds the ad logic shared by any network: a subclass calls Init to register itself, fetch ads,
 * show the banner unless no-ads was bought, and subscribe to game events. Static entry points send
 * rewarded videos through the registered instance. The subclass reports ads closing through the
 * protected callbacks, which turn them into game events.
 */
using UnityEngine;

// The ad network's common part; a subclass (HeyzapAdsManager) talks to the network.
public abstract class AdsManager : MonoBehaviour {

	const int GAMES_PER_VIDEO_OFFER = 3;

	public static AdsManager instance;

	/// <summary>
	/// Static, so the flag outlives any one instance: ShowContinueAd sets it, while
	/// ShowRewardedVideo and the next closing clear it, so a closing counts as a continue only
	/// after ShowContinueAd.
	/// </summary>
	static bool videoForContinue;

	public abstract void Login();
	public abstract bool DisplayBanner();
	public abstract void HideBanner();
	public abstract bool IsInterstitialReady();
	public abstract void FetchInterstitial();
	public abstract void DisplayInterstitial();
	public abstract bool IsRewardedVideoReadyInternal();
	public abstract void FetchRewardedVideo();
	public abstract void DisplayRewardedVideo();
	public abstract void ShowTestSuite();

	protected void Init() {
		instance = this;
		Login();
		FetchInterstitial();
		FetchRewardedVideo();
		if (!Score.dto.noads) DisplayBanner();
		// When no interstitial is shown, OnInterstitialDone is emitted at once; otherwise it is
		// left to OnInterstitialClosed after the ad.
		Eventz.OnGameOver.Observer += () => {
			if (!Score.dto.noads && IsInterstitialReady()) {
				DisplayInterstitial();
			} else {
				Eventz.OnInterstitialDone.Emit();
			}
		};
		Eventz.OnDisabledAds.Observer += HideBanner;
	}

	protected void OnRewardedVideoClosed() {
		LoadingIndicator.Hide();
		if (videoForContinue) {
			videoForContinue = false;
			Eventz.OnContinue.Emit();
		} else {
			Eventz.OnRewardedVideoFinished.Emit();
		}
	}

	protected void OnInterstitialClosed() {
		Eventz.OnInterstitialDone.Emit();
	}

	public static void ShowRewardedVideo() {
		videoForContinue = false;
		instance.DisplayRewardedVideo();
	}

	public static void ShowContinueAd() {
		videoForContinue = true;
		instance.DisplayRewardedVideo();
	}

	public static bool IsRewardedVideoReady() {
		return instance && instance.IsRewardedVideoReadyInternal();
	}

	// Offered only every few games: the count of games started decides, so every caller gets the same answer until the next game.
	public static bool IsRewardedVideoReadyWithCounter() {
		// With 3 games per offer, session counts 0, 3 and 6 pass the first test, while 1, 2 and 4
		// fail before the network is asked.
		return Score.dto.nGameSessions % GAMES_PER_VIDEO_OFFER == 0 && IsRewardedVideoReady();
	}
}
