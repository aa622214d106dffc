/*
 * Opens the store page for Constants.APP_ID 0.2 seconds after a trigger. With
 * showAfterFacebookLike set, the button stays off-screen until likedOnFacebook becomes true. When
 * a Pulsing component is assigned, each game over starts pulsing if no rewarded video is ready and
 * stops it otherwise.
 */
using System.Collections;
using UnityEngine;

public class RateButton :
	Triggerer {
	private static string RATE_URL;
	public bool showAfterFacebookLike;
	public Pulsing pulsing;
	private Vector3 rateBasePos;

	private void Start() {
		RATE_URL = "https://play.google.com/store/apps/details?id=" + Constants.APP_ID;
		if (this.showAfterFacebookLike) {
			this.rateBasePos = transform.localPosition;
			if (!Score.dto.likedOnFacebook) {
				// Shifts it 1000 units right of its base local position instead of disabling it;
				// OnLikedOnFacebook moves it back.
				this.transform.localPosition = this.rateBasePos+ Vector3.right * 1000;
				  Eventz.OnLikedOnFacebook.Observer += delegate {
					this.transform.localPosition = this.rateBasePos;
				};
			}
		 }
		if (this.pulsing) {
			Eventz.OnGameOver.Observer += delegate {
				if (AdsManager.IsRewardedVideoReadyWithCounter()) {
					this.pulsing.StopPulsing();
				} else {
					pulsing.StartPulsing();
				}
			};
		}
	}

	public override void Handle() {
		StartCoroutine(this.OpenUrl());
	}

	public override bool IsEnabled() {
		return true;
	}

	private IEnumerator OpenUrl() {
		yield return new WaitForSeconds(0.2f);
		Application.OpenURL(RATE_URL);
	}
}
