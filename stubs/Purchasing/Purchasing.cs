// Stands in for Unity IAP (UnityEngine.Purchasing and UnityEngine.Purchasing.Extension): a store that lists the
// builder's products at a placeholder price and answers every purchase unpaid (OnPurchaseFailed, PaymentDeclined).
// Nothing here ever pays; only a caller's own ProcessPurchase(new PurchaseEventArgs(product)) can.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable }
	public enum PurchaseProcessingResult { Complete }
	public enum PurchaseFailureReason { PaymentDeclined }
	public enum InitializationFailureReason { }

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IStoreExtension { }

	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : IStoreExtension;
	}

	public interface IAppleExtensions : IStoreExtension
	{
		void RestoreTransactions(Action<bool> callback);
	}

	public class ProductDefinition
	{
		public string id { get; private set; }
		public string storeSpecificId { get; private set; }

		public ProductDefinition(string id, ProductType type)
		{
			this.id = storeSpecificId = id;
		}
	}

	public class ProductMetadata
	{
		public string localizedPriceString { get; private set; }
		public string localizedTitle { get; private set; }
		public string localizedDescription { get; private set; }

		public ProductMetadata(string priceString, string title, string description)
		{
			localizedPriceString = priceString;
			localizedTitle = title;
			localizedDescription = description;
		}
	}

	public class Product
	{
		public ProductDefinition definition { get; private set; }
		public ProductMetadata metadata { get; private set; }
		/// <summary>
		/// Always true here, while Unity IAP reports whether the store offers the product.
		/// </summary>
		public bool availableToPurchase { get { return true; } }

		public Product(ProductDefinition definition)
		{
			this.definition = definition;
			// Every product gets the fixed price $0.99, its id as title and an empty description,
			// whereas Unity IAP fills these from the store.
			metadata = new ProductMetadata("$0.99", definition.id, "");
		}
	}

	public class ProductCollection
	{
		public Product[] all { get; private set; }

		public ProductCollection(Product[] all)
		{
			this.all = all;
		}

		public Product WithID(string id)
		{
			return Array.Find(all, p => p.definition.id == id);
		}
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; private set; }

		public PurchaseEventArgs(Product purchasedProduct)
		{
			this.purchasedProduct = purchasedProduct;
		}
	}

	// Store-specific ids per store name; this store sells every product under its own id.
	public class IDs : IEnumerable
	{
		readonly Dictionary<string, string> byStore = new Dictionary<string, string>();

		public void Add(string id, params string[] stores)
		{
			foreach (string store in stores)
			{
				byStore[store] = id;
			}
		}

		public IEnumerator GetEnumerator()
		{
			return byStore.GetEnumerator();
		}
	}

	public class StandardPurchasingModule : IPurchasingModule
	{
		public static StandardPurchasingModule Instance()
		{
			return new StandardPurchasingModule();
		}
	}

	public class ConfigurationBuilder
	{
		internal readonly List<Product> products = new List<Product>();

		public static ConfigurationBuilder Instance(IPurchasingModule module)
		{
			return new ConfigurationBuilder();
		}

		// A product id added again is the same product.
		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
		{
			// The type and storeIDs are ignored, so storeSpecificId is always the plain id.
			if (!products.Exists(p => p.definition.id == id))
			{
				products.Add(new Product(new ProductDefinition(id, type)));
			}
			return this;
		}
	}

	public static class UnityPurchasing
	{
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			var store = new DecliningStore(listener, new ProductCollection(builder.products.ToArray()));
			// OnInitialized is called at once and OnInitializeFailed never is, whereas Unity IAP
			// reports one of them later, after the store answers.
			listener.OnInitialized(store, store);
		}
	}

	class DecliningStore : IStoreController, IExtensionProvider, IAppleExtensions
	{
		readonly IStoreListener listener;
		public ProductCollection products { get; private set; }

		public DecliningStore(IStoreListener listener, ProductCollection products)
		{
			this.listener = listener;
			this.products = products;
		}

		public void InitiatePurchase(Product product)
		{
			Debug.Log("Store: " + product.definition.id + " not paid (this store takes no payment)");
			listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
		}

		public T GetExtension<T>() where T : IStoreExtension
		{
			return this is T extension ? extension : default(T);
		}

		// Nothing was ever paid, so there is nothing to restore.
		public void RestoreTransactions(Action<bool> callback)
		{
			callback(true);
		}
	}
}

namespace UnityEngine.Purchasing.Extension
{
	public interface IPurchasingModule { }
	public interface IStoreCallback { }

	public interface IStore
	{
		void Initialize(IStoreCallback callback);
		void RetrieveProducts(ReadOnlyCollection<ProductDefinition> products);
		void Purchase(ProductDefinition product, string developerPayload);
		void FinishTransaction(ProductDefinition product, string transactionId);
	}
}
