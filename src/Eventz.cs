/*
 * Holds the game's global signals as static fields, so any script can subscribe to or fire one
 * without a reference to another object. Each signal is an Evnt, or an EvntWithPayload when it
 * carries one object argument, and each field declared here is created anew in Awake. Subscribers
 * must attach after that Awake, for example in Start, or they hit a null field. Firing runs the
 * attached handlers in order and logs rather than rethrows an exception.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SocialPlatforms;

public class Eventz : MonoBehaviour {
	
	/// <summary>
	/// Parameterless signal; handlers attach through the Observer event with += and detach with -=.
	/// </summary>
	public class Evnt {
		
		public delegate void Actn ();
		
		public event Actn Observer;

		public void Emit() {
            try {
                // The null check covers a signal with no subscribers. Handlers run in subscription
                // order, and if one throws, the ones after it are skipped for that Emit, since the
                // multicast call stops there before the catch logs it.
                if (Observer != null) Observer();
            } catch (Exception e) {
                Debug.LogError(e);
            }
		}
	}
	

	public class EvntWithPayload {
	
		public delegate void Actn (object payload);
	
		public event Actn Observer;
	
		public void Emit(object payload) {
            try {
                // Works like Evnt.Emit but passes payload unchanged to each handler; receivers
                // cast it themselves, so a wrong type throws inside the handler and is logged
                // here.
                if (Observer != null) Observer(payload);
            } catch (Exception e) {
                Debug.LogError(e);
            }
		}
	}
	 
	public static Evnt OnOffScreen;
	public static Evnt OnNewBall;
    public static Evnt OnReloaded;
    public static Evnt OnShot;
	public static Evnt OnBonusBall;
	public static EvntWithPayload OnUpdatedBonusScore;
	public static EvntWithPayload OnCountBonusScore;
	public static EvntWithPayload OnEarnBonusScore;
	public static EvntWithPayload OnRewardedBonusScore;
	public static Evnt OnFetchedScore;
	public static Evnt OnRestartGame;
	public static Evnt OnPrepareGame;
	public static Evnt OnScore;
	public static Evnt OnPerfectScore;
	public static Evnt OnBonusScore;
	public static Evnt OnPenaltyScore;
	public static Evnt OnSpecialScore;
	public static Evnt OnGameOver;
	public static Evnt OnUpdatedScore;
	public static Evnt OnGameStarted;
	public static Evnt OnNewHighscore;
	public static Evnt OnThemeUnlocked;
	public static EvntWithPayload OnCertainThemeUnlocked;
	public static Evnt OnThemeSelected;
    public static Evnt OnShowCasinoMenu;
    public static Evnt OnShowCasinoMenuFromUnlockables;
    public static Evnt OnHideCasinoMenu;

    public static Evnt OnRewardedVideoFinished;
    public static Evnt OnInterstitialDone;
    public static Evnt OnDisabledMusic;
	public static Evnt OnEnabledMusic;
    public static Evnt OnDisabledAds;
	public static Evnt OnLikedOnFacebook;
    public static Evnt OnShowMainMenu;
	public static Evnt OnShowIngameMenu;
	public static Evnt OnOfferContinue;
	public static Evnt OnContinue;
	public static Evnt OnSkipContinue;
	public static Evnt OnSettingsMenu;
	public static Evnt OnHideSettingsMenu;
	public static Evnt OnShowScoreScreen;
	public static Evnt OnHideScoreScreen;
	public static Evnt OnShowThemesMenu;
	public static Evnt OnHideThemesMenu;
		
	/// <summary>
	/// Unity runs Awake on scene objects before any Start, which is why GameManager can subscribe
	/// in Start. A second Eventz Awake replaces every instance, so handlers attached to the old
	/// ones stop firing.
	/// </summary>
	void Awake() {
		OnUpdatedBonusScore = new EvntWithPayload();
		OnCountBonusScore = new EvntWithPayload();
		OnEarnBonusScore = new EvntWithPayload();
		OnRewardedBonusScore = new EvntWithPayload();
		OnRestartGame = new Evnt ();
		OnPrepareGame = new Evnt ();
		OnShowMainMenu = new Evnt ();
		OnShowIngameMenu = new Evnt ();
		OnFetchedScore = new Evnt ();
		OnOffScreen = new Evnt ();
		OnNewBall = new Evnt ();
		OnBonusBall = new Evnt ();
		OnScore = new Evnt ();
		OnPerfectScore = new Evnt ();
		OnBonusScore = new Evnt ();
		OnPenaltyScore = new Evnt ();
		OnSpecialScore = new Evnt ();
		OnGameOver = new Evnt ();
		OnUpdatedScore = new Evnt ();
        OnInterstitialDone = new Evnt ();
		OnGameStarted = new Evnt ();
		OnNewHighscore = new Evnt ();
		OnThemeUnlocked = new Evnt ();
		OnCertainThemeUnlocked = new EvntWithPayload ();
		OnThemeSelected = new Evnt ();
		OnRewardedVideoFinished = new Evnt ();
		OnDisabledMusic = new Evnt ();
		OnEnabledMusic = new Evnt ();
		OnOfferContinue = new Evnt ();
		OnContinue = new Evnt ();
		OnSkipContinue = new Evnt ();
		OnSettingsMenu = new Evnt ();
		OnHideSettingsMenu = new Evnt ();
		OnShowScoreScreen = new Evnt ();
		OnHideScoreScreen = new Evnt ();
		OnShowThemesMenu = new Evnt ();
		OnHideThemesMenu = new Evnt ();
        OnShowCasinoMenu = new Evnt ();
        OnShowCasinoMenuFromUnlockables = new Evnt ();
        OnHideCasinoMenu = new Evnt ();
        OnReloaded = new Evnt ();
        OnShot = new Evnt ();
		OnDisabledAds = new Evnt ();
		OnLikedOnFacebook = new Evnt ();
	}
	
	
}
