// Stand-in for Unity's in-app purchasing (UnityEngine.Purchasing): a plain billing service.
// Initialising answers OnInitialized with the products the builder added, each with a price string.
// Every purchase answers unpaid, through OnPurchaseFailed; only tests may set testPurchasesPaid,
// which makes purchases answer paid, through ProcessPurchase.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable, Subscription }
	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
	public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }
	public enum PurchaseProcessingResult { Complete, Pending }

	public static class AppleAppStore { public const string Name = "AppleAppStore"; }
	public static class GooglePlay { public const string Name = "GooglePlay"; }

	public interface IPurchasingModule { }
	public interface IStoreExtension { }

	public interface IAppleExtensions : IStoreExtension
	{
		void RestoreTransactions(Action<bool> callback);
	}

	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : IStoreExtension;
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
	}

	public class StandardPurchasingModule : IPurchasingModule
	{
		public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
	}

	/** Store-specific identifiers of one product; this store knows products by their general id */
	public class IDs : IEnumerable
	{
		public void Add(string id, params string[] stores) { }

		IEnumerator IEnumerable.GetEnumerator() { yield break; }
	}

	public class ProductDefinition
	{
		public string id;
		public ProductType type;
	}

	public class ProductMetadata
	{
		public string localizedPriceString;
	}

	public class Product
	{
		public ProductDefinition definition;
		public ProductMetadata metadata;
		public bool availableToPurchase = true;
	}

	public class ProductCollection
	{
		internal List<Product> m_Products = new List<Product>();

		public Product WithID(string id) { return m_Products.Find(p => p.definition.id == id); }
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; private set; }

		internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
	}

	public class ConfigurationBuilder
	{
		internal List<ProductDefinition> m_Products = new List<ProductDefinition>();

		/// <summary>
		/// Both arguments are ignored here, while in Unity IAP the modules choose which store the
		/// builder works with.
		/// </summary>
		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
		{
			return new ConfigurationBuilder();
		}

		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
		{
			m_Products.Add(new ProductDefinition { id = id, type = type });
			return this;
		}
	}

	public static class UnityPurchasing
	{
		/** Set only by tests: when true, purchases answer paid */
		public static bool testPurchasesPaid = false;
		/** The price the store lists for every product */
		const string k_Price = "$0.99";

		/// <summary>
		/// The listener is answered before Initialize returns, while in Unity IAP the answer comes
		/// later, once the store has replied.
		/// </summary>
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			if (builder.m_Products.Count == 0)
			{
				listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
				return;
			}
			var store = new Store(listener);
			foreach (var def in builder.m_Products)
				store.products.m_Products.Add(new Product { definition = def, metadata = new ProductMetadata { localizedPriceString = k_Price } });
			listener.OnInitialized(store, store);
		}

		class Store : IStoreController, IExtensionProvider, IAppleExtensions
		{
			IStoreListener m_Listener;

			public ProductCollection products { get; private set; }

			public Store(IStoreListener listener)
			{
				m_Listener = listener;
				products = new ProductCollection();
			}

			public void InitiatePurchase(Product product)
			{
				// The answer comes before InitiatePurchase returns, and the value ProcessPurchase
				// gives back is ignored. In Unity IAP a Pending result leaves the purchase open
				// until ConfirmPendingPurchase is called.
				if (!testPurchasesPaid)
					m_Listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
				else
					m_Listener.ProcessPurchase(new PurchaseEventArgs(product));
			}

			public T GetExtension<T>() where T : IStoreExtension
			{
				return this is T ? (T)(object)this : default(T);
			}

			// Nothing was paid for before, so there is nothing to restore
			public void RestoreTransactions(Action<bool> callback)
			{
				callback(true);
			}
		}
	}
}
