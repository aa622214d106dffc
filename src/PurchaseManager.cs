/*
 * Sets up Unity IAP with one non-consumable product and grants it on purchase: the no-ads flag is
 * saved and OnDisabledAds fires, which AdsManager uses to hide the banner. Controller and
 * extensions are static and are filled only by the OnInitialized callback. Until initialization
 * succeeds, the static buy and restore calls log a line and return.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

// The in-app store: the no-ads product.
public class PurchaseManager : MonoBehaviour, IStoreListener {

	public const string NO_ADS_PRODUCT_ID = "noads";

	static IStoreController controller;
	static IExtensionProvider extensions;

	void Start() {
		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		builder.AddProduct(NO_ADS_PRODUCT_ID, ProductType.NonConsumable);
		UnityPurchasing.Initialize(this, builder);
	}

	public static void BuyNoAds() {
		if (controller == null) { Console.WriteLine("[purchase] store not initialized"); return; }
		controller.InitiatePurchase(NO_ADS_PRODUCT_ID);
	}

	public static void RestorePurchases() {
		if (extensions == null) { Console.WriteLine("[purchase] store not initialized"); return; }
		// restored products come back through ProcessPurchase
		extensions.GetExtension<IAppleExtensions>().RestoreTransactions(success => Console.WriteLine("[purchase] restore " + (success ? "finished" : "failed")));
	}

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions) {
		PurchaseManager.controller = controller;
		PurchaseManager.extensions = extensions;
	}

	public void OnInitializeFailed(InitializationFailureReason error) {
		Console.WriteLine("[purchase] store initialization failed: " + error);
	}

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args) {
		if (args.purchasedProduct.definition.id == NO_ADS_PRODUCT_ID) {
			Score.dto.noads = true;
			Score.Save();
			Eventz.OnDisabledAds.Emit();
		}
		// Complete is returned for every product, so a product id other than no-ads is finished
		// with no effect.
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason reason) {
		Console.WriteLine("[purchase] " + product.definition.id + " failed: " + reason);
	}
}
