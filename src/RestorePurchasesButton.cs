/*
 * Always enabled; each trigger asks PurchaseManager to restore earlier purchases.
 */
using UnityEngine;

public class RestorePurchasesButton :
	Triggerer {
	public override void Handle() {
		PurchaseManager.RestorePurchases();
	}

	public override bool IsEnabled() {
		return true;
	}
}
