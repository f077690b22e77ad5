// Stand-in for Unity IAP (UnityEngine.Purchasing): a store that knows the configured products and answers every purchase unpaid.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing.Extension
{
	public interface IPurchasingModule
	{
	}

	public interface IStoreConfiguration
	{
	}
}

namespace UnityEngine.Purchasing
{
	public enum ProductType
	{
		NonConsumable
	}

	public enum PurchaseProcessingResult
	{
		Complete
	}

	public enum PurchaseFailureReason
	{
		PaymentDeclined
	}

	// The store here always initializes.
	public enum InitializationFailureReason
	{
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

	public interface IExtensionProvider
	{
	}

	public interface IGooglePlayConfiguration : IStoreConfiguration
	{
		void SetPublicKey(string key);
	}

	public static class GooglePlay
	{
		public const string Name = "GooglePlay";
	}

	public static class AppleAppStore
	{
		public const string Name = "AppleAppStore";
	}

	public class StandardPurchasingModule : IPurchasingModule
	{
		private static StandardPurchasingModule instance;

		public static StandardPurchasingModule Instance()
		{
			if (instance == null) {
				instance = new StandardPurchasingModule();
			}
			return instance;
		}
	}

	// A product's ids per store: new IDs { { "id", GooglePlay.Name, AppleAppStore.Name } }.
	public class IDs : IEnumerable<KeyValuePair<string, string>>
	{
		private Dictionary<string, string> byStore = new Dictionary<string, string>();

		public void Add(string id, params string[] stores)
		{
			foreach (string store in stores) {
				byStore[store] = id;
			}
		}

		internal string IdFor(string store)
		{
			string id;
			return byStore.TryGetValue(store, out id) ? id : null;
		}

		public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
		{
			return byStore.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}

	public class ProductDefinition
	{
		public string id { get; private set; }
		public string storeSpecificId { get; private set; }
		internal ProductDefinition(string id, string storeSpecificId)
		{
			this.id = id;
			this.storeSpecificId = storeSpecificId;
		}
	}

	public class Product
	{
		public ProductDefinition definition { get; private set; }
		public bool availableToPurchase { get; private set; }

		internal Product(ProductDefinition definition)
		{
			this.definition = definition;
			// Every product is marked purchasable in this stub, whereas in Unity IAP this depends
			// on the store having retrieved the product.
			availableToPurchase = true;
		}
	}

	public class ProductCollection
	{
		private List<Product> all = new List<Product>();

		internal void Add(Product product)
		{
			all.Add(product);
		}

		internal int Count
		{
			get { return all.Count; }
		}

		public Product WithID(string id)
		{
			foreach (Product product in all) {
				if (product.definition.id == id) {
					return product;
				}
			}
			return null;
		}
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; private set; }

		internal PurchaseEventArgs(Product purchasedProduct)
		{
			this.purchasedProduct = purchasedProduct;
		}
	}

	public class ConfigurationBuilder
	{
		private GooglePlayConfiguration googlePlay = new GooglePlayConfiguration();
		internal ProductCollection products = new ProductCollection();

		private ConfigurationBuilder()
		{
		}

		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
		{
			// The modules are ignored in this stub, unlike Unity IAP, whose builder takes its
			// stores from them.
			return new ConfigurationBuilder();
		}

		public T Configure<T>() where T : IStoreConfiguration
		{
			if (googlePlay is T) {
				return (T)(object)googlePlay;
			}
			return default(T);
		}

		// The store here is Google Play (the Android build): its id for the product, else the product id.
		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
		{
			string storeId = storeIDs != null ? storeIDs.IdFor(GooglePlay.Name) : null;
			// The type argument is ignored, whereas Unity IAP records it on the product
			// definition.
			products.Add(new Product(new ProductDefinition(id, storeId != null ? storeId : id)));
			return this;
		}

		private class GooglePlayConfiguration : IGooglePlayConfiguration
		{
			/// <summary>
			/// The key is ignored in this stub, whereas Unity IAP uses it to verify Google Play
			/// purchases.
			/// </summary>
			public void SetPublicKey(string key)
			{
			}
		}
	}

	public static class UnityPurchasing
	{
		// Test-only: a test sets this so that purchases answer paid; nothing in the game or host sets it.
		public static bool TestAnswersPaid;

		// Hands the listener a store holding the configured products, at once.
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			StoreController controller = new StoreController(listener, builder.products);
			Debug.Log("Purchase: store ready with " + builder.products.Count + " product(s)");
			listener.OnInitialized(controller, controller);
		}
	}

	internal class StoreController : IStoreController, IExtensionProvider
	{
		private IStoreListener listener;

		public ProductCollection products { get; private set; }

		public StoreController(IStoreListener listener, ProductCollection products)
		{
			this.listener = listener;
			this.products = products;
		}

		// No payment is made here: the store answers unpaid unless a test asked for paid.
		public void InitiatePurchase(Product product)
		{
			if (product == null) {
				return;
			}
			if (UnityPurchasing.TestAnswersPaid) {
				Debug.Log("Purchase: " + product.definition.id + " paid");
				listener.ProcessPurchase(new PurchaseEventArgs(product));
				return;
			}
			Debug.Log("Purchase: " + product.definition.id + " unpaid");
			listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
		}
	}
}
