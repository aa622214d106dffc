// Stand-in for Unity IAP (UnityEngine.Purchasing): a store that always answers unpaid.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing {

	/// <summary>
	/// ProductType has only NonConsumable here, while Unity IAP also defines Consumable and
	/// Subscription.
	/// </summary>
	public enum ProductType { NonConsumable }
	public enum InitializationFailureReason { PurchasingUnavailable }
	public enum PurchaseFailureReason { PaymentDeclined }
	public enum PurchaseProcessingResult { Complete }

	public class ProductDefinition {
		public readonly string id;
		public readonly ProductType type;
		public ProductDefinition(string id, ProductType type) { this.id = id; this.type = type; }
	}

	public class Product {
		public readonly ProductDefinition definition;
		public Product(ProductDefinition definition) { this.definition = definition; }
	}

	public class PurchaseEventArgs {
		public readonly Product purchasedProduct;
		public PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
	}

	public interface IStoreController { void InitiatePurchase(string productId); }
	public interface IExtensionProvider { T GetExtension<T>(); }
	public interface IAppleExtensions { void RestoreTransactions(Action<bool> callback); }

	public interface IStoreListener {
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args);
		void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
	}

	public class StandardPurchasingModule {
		public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
	}

	public class ConfigurationBuilder {
		internal readonly List<Product> products = new List<Product>();
		public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(); }
		public ConfigurationBuilder AddProduct(string id, ProductType type) {
			products.Add(new Product(new ProductDefinition(id, type)));
			return this;
		}
	}

	public static class UnityPurchasing {
		// Initialization succeeds at once with the configured products.
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder) {
			var store = new Store(listener, builder.products);
			listener.OnInitialized(store, store);
		}
	}

	// Every purchase is declined; a restore finds nothing to restore.
	class Store : IStoreController, IExtensionProvider, IAppleExtensions {
		readonly IStoreListener listener;
		readonly List<Product> products;
		public Store(IStoreListener listener, List<Product> products) { this.listener = listener; this.products = products; }
		public void InitiatePurchase(string productId) {
			// No store dialog opens, and the listener hears OnPurchaseFailed before
			// InitiatePurchase returns. Unity IAP answers later, after the platform store has
			// handled the purchase.
			listener.OnPurchaseFailed(products.Find(p => p.definition.id == productId), PurchaseFailureReason.PaymentDeclined);
		}
		public T GetExtension<T>() { return (T)(object)this; }
		public void RestoreTransactions(Action<bool> callback) { callback(true); }
	}
}
