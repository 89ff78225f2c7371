// Stand-in for Unity IAP (namespace UnityEngine.Purchasing): there is no app store here.
// UnityPurchasing.Initialize reports the store ready with the products the builder named (no prices known);
// every InitiatePurchase comes back failed through OnPurchaseFailed. Nothing here ever calls ProcessPurchase:
// only a test's own call may report a purchase as paid.
using System.Collections.Generic;

namespace UnityEngine.Purchasing {
	public enum ProductType { Consumable, NonConsumable, Subscription }

	public enum PurchaseProcessingResult { Complete, Pending }

	public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }

	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

	public class StandardPurchasingModule {
		static StandardPurchasingModule instance;

		public static StandardPurchasingModule Instance() {
			if(instance == null) {
				instance = new StandardPurchasingModule();
			}
			return instance;
		}
	}

	public class ConfigurationBuilder {
		internal List<Product> products = new List<Product>();

		/// <summary>
		/// The module argument is ignored here, unlike Unity IAP, which takes its store setup from
		/// it.
		/// </summary>
		public static ConfigurationBuilder Instance(StandardPurchasingModule module) {
			return new ConfigurationBuilder();
		}

		public ConfigurationBuilder AddProduct(string id, ProductType type) {
			products.Add(new Product(new ProductDefinition(id, type), new ProductMetadata("")));
			return this;
		}
	}

	public class ProductDefinition {
		public string id { get; private set; }
		public ProductType type { get; private set; }

		public ProductDefinition(string id, ProductType type) {
			this.id = id;
			this.type = type;
		}
	}

	public class ProductMetadata {
		public string localizedPriceString { get; private set; }

		public ProductMetadata(string priceString) {
			localizedPriceString = priceString;
		}
	}

	public class Product {
		public ProductDefinition definition { get; private set; }
		public ProductMetadata metadata { get; private set; }

		internal Product(ProductDefinition definition, ProductMetadata metadata) {
			this.definition = definition;
			this.metadata = metadata;
		}
	}

	public class ProductCollection {
		public Product[] all { get; private set; }

		internal ProductCollection(Product[] all) {
			this.all = all;
		}
	}

	public class PurchaseEventArgs {
		public Product purchasedProduct { get; private set; }

		public PurchaseEventArgs(Product purchasedProduct) {
			this.purchasedProduct = purchasedProduct;
		}
	}

	public interface IExtensionProvider {
	}

	public interface IStoreController {
		ProductCollection products { get; }
		void InitiatePurchase(string productId);
	}

	public interface IStoreListener {
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product item, PurchaseFailureReason r);
	}

	public static class UnityPurchasing {
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder) {
			Store store = new Store(listener, builder.products.ToArray());
			// OnInitialized runs before Initialize returns, whereas Unity IAP reports
			// initialization later, once the store has answered.
			listener.OnInitialized(store, store);
		}

		class Store : IStoreController, IExtensionProvider {
			IStoreListener listener;

			public ProductCollection products { get; private set; }

			public Store(IStoreListener listener, Product[] all) {
				this.listener = listener;
				products = new ProductCollection(all);
			}

			public void InitiatePurchase(string productId) {
				Product item = System.Array.Find(products.all, p => p.definition.id == productId);
				Debug.Log("UnityPurchasing: purchase of " + productId + " failed (no store here)");
				listener.OnPurchaseFailed(item, item == null ? PurchaseFailureReason.ProductUnavailable : PurchaseFailureReason.PurchasingUnavailable);
			}
		}
	}
}
