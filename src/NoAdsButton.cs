/*
 * Starts the no-ads purchase when triggered and destroys itself once ads are disabled, whether
 * noads is already saved at Start or OnDisabledAds fires later.
 */
using UnityEngine;

public class NoAdsButton :
	Triggerer {
	private void Start() {
		if (Score.dto.noads) {
			Destroy(this.gameObject);
			return;
		}
		Eventz.OnDisabledAds.Observer += delegate {
			Destroy(this.gameObject);
		};
	}

	public override void Handle() {
		PurchaseManager.BuyNoAds();
	}

	public override bool IsEnabled() {
		return !Score.dto.noads;
	}
}
