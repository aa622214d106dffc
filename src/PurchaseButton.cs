/*
 * Buys no-ads on trigger and destroys itself when ads are disabled, while keeping the assigned
 * rate button hidden for as long as this button exists. When ads go away, the rate button is shown
 * in its place.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class PurchaseButton :
	Triggerer {
	public bool individualUnlockable;
	public List<Renderer> rndrs;
	public GameObject ratebutton;
	private bool currentBallIsBuyable;

	private void Start() {
		if (Score.dto.noads) {
			Destroy(this.gameObject);
			return;
		}
		// If noads is already saved, Start returns before this line, so the rate button's state is
		// left as it is.
		this.ratebutton.SetActive(false);
		Eventz.OnDisabledAds.Observer += delegate {
			this.ratebutton.SetActive(true);
			Destroy(this.gameObject);
		};
	}

	public override void Handle() {
		PurchaseManager.BuyNoAds();
	}

	public override bool IsEnabled() {
		return !Score.dto.noads;
	}

	private void FadeIn() {
		this.rndrs.ForEach(delegate (Renderer r) {
			r.material.DOFade(1f, 0f);
		});
	}

	private void FadeOut() {
		this.rndrs.ForEach(delegate (Renderer r) {
			r.material.DOFade(0.5f, 0f);
		});
	}
}
