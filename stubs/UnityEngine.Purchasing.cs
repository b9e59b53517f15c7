// Stand-in for Unity IAP (UnityEngine.Purchasing and UnityEngine.Purchasing.Extension, 1.x API), which cannot be had here.
// Written from what Hero or Dead calls (see ../shared/notes/members.md), not from the real library.
// A plain store that answers unpaid: Initialize reports, on the frame loop, the products the builder declared
// (with the metadata this stand-in holds: empty unless the host sets it; no prices are made up), and every
// purchase fails with PaymentDeclined. Only a test's own call to StandardPurchasingModule.TestPays(true) makes it pay.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Purchasing.Extension;
using UnityEngine.StandIn;

namespace UnityEngine.Purchasing.Extension
{
	public interface IPurchasingModule { }
}

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable, Subscription }
	public enum PurchaseProcessingResult { Complete, Pending }
	public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }
	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

	public static class AppleAppStore { public const string Name = "AppleAppStore"; }
	public static class GooglePlay { public const string Name = "GooglePlay"; }

	/// <summary>Store-specific product ids: { "id", StoreName, ... }.</summary>
	public class IDs : IEnumerable<KeyValuePair<string, string>>
	{
		readonly Dictionary<string, string> byStore = new Dictionary<string, string>();
		public void Add(string id, params string[] stores) { foreach (var s in stores) byStore[s] = id; }
		internal string SpecificId(string store, string fallback) => byStore.TryGetValue(store, out var id) ? id : fallback;
		public IEnumerator<KeyValuePair<string, string>> GetEnumerator() => byStore.GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}

	/// <summary>The store of this device; also where the host and tests set the stand-in store's answers.</summary>
	public class StandardPurchasingModule : IPurchasingModule
	{
		static readonly StandardPurchasingModule instance = new StandardPurchasingModule();
		internal static bool pays;
		internal static readonly Dictionary<string, (string price, string description)> metadata =
			new Dictionary<string, (string, string)>();

		public static StandardPurchasingModule Instance() => instance;

		/// <summary>The store this device buys from: the App Store on Apple platforms, otherwise Google Play.</summary>
		internal static string StoreName =>
			Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer ? AppleAppStore.Name : GooglePlay.Name;

		/// <summary>FOR TESTS ONLY: when on, purchases are paid (ProcessPurchase) instead of declined.
		/// Nothing in the game, the host or the stand-ins may call this; only a test's own code.</summary>
		public static void TestPays(bool on) { pays = on; }

		/// <summary>Host/test-facing: the metadata the store reports for a product id (default: all empty).</summary>
		public static void SetProductMetadata(string productId, string localizedPriceString, string localizedDescription = "")
		{
			metadata[productId] = (localizedPriceString ?? "", localizedDescription ?? "");
		}
	}

	public class ConfigurationBuilder
	{
		internal readonly List<ProductDefinition> products = new List<ProductDefinition>();
		ConfigurationBuilder() { }

		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) => new ConfigurationBuilder();

		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
		{
			string specific = storeIDs == null ? id : storeIDs.SpecificId(StandardPurchasingModule.StoreName, id);
			products.RemoveAll(p => p.id == id);
			products.Add(new ProductDefinition(id, specific, type));
			return this;
		}
	}

	public class ProductDefinition
	{
		public ProductDefinition(string id, string storeSpecificId, ProductType type) { this.id = id; this.storeSpecificId = storeSpecificId; this.type = type; }
		public string id { get; }
		public string storeSpecificId { get; }
		public ProductType type { get; }
	}

	public class ProductMetadata
	{
		public ProductMetadata(string priceString, string description) { localizedPriceString = priceString; localizedDescription = description; }
		public string localizedPriceString { get; }
		public string localizedDescription { get; }
	}

	public class Product
	{
		internal Product(ProductDefinition definition, ProductMetadata metadata) { this.definition = definition; this.metadata = metadata; }
		public ProductDefinition definition { get; }
		public ProductMetadata metadata { get; }
		public bool availableToPurchase => true;
	}

	public class ProductCollection
	{
		readonly Product[] products;
		internal ProductCollection(Product[] products) { this.products = products; }
		public Product[] all => products;
		public Product WithID(string id) => products.FirstOrDefault(p => p.definition.id == id);
	}

	public class PurchaseEventArgs
	{
		public PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
		public Product purchasedProduct { get; }
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IStoreExtension { }
	public interface IAppleExtensions : IStoreExtension
	{
		void RestoreTransactions(Action<bool> callback);
	}

	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : IStoreExtension;
	}

	public static class UnityPurchasing
	{
		/// <summary>Seconds (unscaled) the store takes to answer.</summary>
		internal const float StoreDelay = 0.5f, PurchaseDelay = 1f;

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			var defs = builder.products.ToList();
			Engine.After(StoreDelay, () => {
				if (defs.Count == 0) { listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable); return; }
				var store = new Store(listener, defs.Select(d => {
					StandardPurchasingModule.metadata.TryGetValue(d.id, out var m);
					return new Product(d, new ProductMetadata(m.price ?? "", m.description ?? ""));
				}).ToArray());
				listener.OnInitialized(store, store);
			});
		}
	}

	/// <summary>The stand-in store: controller and extensions in one.</summary>
	class Store : IStoreController, IExtensionProvider, IAppleExtensions
	{
		readonly IStoreListener listener;
		public ProductCollection products { get; }
		public Store(IStoreListener listener, Product[] products) { this.listener = listener; this.products = new ProductCollection(products); }

		public void InitiatePurchase(Product product)
		{
			if (product == null || !products.all.Contains(product)) {
				Engine.After(0f, () => listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable));
				return;
			}
			string price = product.metadata.localizedPriceString;
			Engine.Print("[Store] " + StandardPurchasingModule.StoreName + " purchase: " + product.definition.storeSpecificId + (price != "" ? " " + price : ""));
			bool paid = StandardPurchasingModule.pays;
			Engine.After(UnityPurchasing.PurchaseDelay, () => {
				if (paid) {
					Engine.Print("[Store] paid: " + product.definition.storeSpecificId);
					listener.ProcessPurchase(new PurchaseEventArgs(product));
				} else {
					Engine.Print("[Store] payment declined: " + product.definition.storeSpecificId);
					listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
				}
			});
		}

		public T GetExtension<T>() where T : IStoreExtension => this is T t ? t : default(T);

		public void RestoreTransactions(Action<bool> callback)
		{
			Engine.Print("[Store] restore purchases: nothing to restore");
			Engine.After(UnityPurchasing.StoreDelay, () => callback?.Invoke(false));
		}
	}
}
