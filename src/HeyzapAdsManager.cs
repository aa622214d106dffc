/*
 * Implements the AdsManager operations on the Heyzap SDK: Start calls the inherited Init, and
 * Login starts the SDK and registers display listeners that turn ad state strings into game
 * actions. The rewarded video listener is always registered, while the interstitial and banner
 * listeners are skipped when Score.dto.noads is set. The fetch, show and hide wrappers discard SDK
 * exceptions, so a failure leaves the game running with no ad shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using Heyzap;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class HeyzapAdsManager : AdsManager {

    bool videoStarted = false;

    void Start()
    {
        Init();
    }

    override public void Login()
    {
		HeyzapAds.Start(Constants.HEYZAP_PUBLISHER_ID, 0);

        HZIncentivizedAd.SetDisplayListener(delegate (string adState, string adTag) {
            // Called when the state of the specified ad has changed.

            if (adState.Equals("show"))
            {
                LoadingIndicator.Show();
                // The loading indicator shown here is hidden in this listener only on an
                // incomplete result.
                videoStarted = true;
            }
            if (adState.Equals("hide"))
            {
                if (videoStarted)
                {
                    videoStarted = false;
                }
            }
            if (adState.Equals("fetch_failed"))
            {
                // Called when an ad requested from the server has failed to be retrieved.
                HZIncentivizedAd.Fetch();
            }
            // A finished video first queues the next fetch, then goes to OnRewardedVideoClosed;
            // the incomplete result below makes no such call.
            if (adState.Equals("incentivized_result_complete"))
            {
                HZIncentivizedAd.Fetch();
                OnRewardedVideoClosed();
            }
            if (adState.Equals("incentivized_result_incomplete"))
            {
                // Called when a video has completed and you should not give the user their incentive.
                LoadingIndicator.Hide();
            }
            if (adState.Equals("failed"))
            {
            }
            if (adState.Equals("available"))
            {
                // An ad is now available.
            }
            if (adState.Equals("audio_starting"))
            {
            }
            if (adState.Equals("audio_finished"))
            {
            }
        });

        // Returns after the rewarded listener is set, so rewarded videos keep working when ads are
        // turned off, while interstitial and banner callbacks are never registered.
        if (Score.dto.noads)
        {
            return;
        }

        HZInterstitialAd.SetDisplayListener(delegate (string adState, string adTag) {
            if (adState.Equals("hide"))
            {
                // Only the hide state is acted on; it hands control to OnInterstitialClosed.
                this.OnInterstitialClosed();
            }
        });

        HZBannerAd.AdDisplayListener bannerAdDisplayListener = delegate (string adState, string adTag) {
            if (adState == "loaded")
            {
                print("banner loaded");
            }
            if (adState == "error")
            {
                print("banner failed to load");
            }
            if (adState == "click")
            {

            }
        };
        // This call sets the actual listener
        HZBannerAd.SetDisplayListener(bannerAdDisplayListener);
    }

    override public bool DisplayBanner()
    {
        // Show the ad
        StartCoroutine(_DisplayBanner());
        // Returns true whether or not a banner later loads; ShowWithOptions runs before
        // StartCoroutine returns, since a coroutine runs up to its first yield at once.
        return true;
    }

	IEnumerator _DisplayBanner(){
		HZBannerShowOptions bannerOptions = new HZBannerShowOptions();
		bannerOptions.Position = "bottom";
		HZBannerAd.ShowWithOptions(bannerOptions);
		yield return null;
	}

    override public void HideBanner()
    {
        try
        {
            HZBannerAd.Destroy();
        }
        catch
        {

        }
    }

    override public bool IsInterstitialReady()
    {

        return HZInterstitialAd.IsAvailable();        
    }

    override public void FetchInterstitial()
    {
        try
        {
            HZInterstitialAd.Fetch();
        }
        catch
        {

        }
    }

    override public void DisplayInterstitial()
    {

        try
        {
            HZInterstitialAd.Show();
        }
        catch
        {

        }
    }

    override public bool IsRewardedVideoReadyInternal()
    {
        try
        {
            return HZIncentivizedAd.IsAvailable();
        }
        catch (System.Exception e) {
            print(e);
            return false;
        }
    }

    override public void FetchRewardedVideo()
    {
        try
        {
            HZIncentivizedAd.Fetch();
        }
        catch
        {

        }
    }

    override public void DisplayRewardedVideo()
    {
        try
        {
            HZIncentivizedAd.Show();
        }
        catch
        {

        }
    }

    public override void ShowTestSuite()
    {
        try
        {
            HeyzapAds.ShowMediationTestSuite();
        }
        catch
        {

        }
    }
}
