// Stand-in for Unity's billing service (UnityEngine.Purchasing): no store is reached. Initialize answers at once with
// the builder's products, available at price 0, and every purchase is declined as unpaid, unless a test itself sets
// StubStoreController.paysInTests, in which case the purchase goes to ProcessPurchase.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable, NonConsumable
    }

    /// <summary>
    /// Only Complete exists in this stub. Unity also has Pending, which keeps a purchase open until
    /// it is confirmed.
    /// </summary>
    public enum PurchaseProcessingResult
    {
        Complete
    }

    public enum PurchaseFailureReason
    {
        PaymentDeclined
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable
    }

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

    public interface IExtensionProvider
    {
    }

    public sealed class ProductDefinition
    {
        public string id;
        public string storeSpecificId;
    }

    public sealed class ProductMetadata
    {
        public decimal localizedPrice;
    }

    public sealed class Product
    {
        public ProductDefinition definition;
        public ProductMetadata metadata = new ProductMetadata();
        public bool availableToPurchase = true;
    }

    public sealed class ProductCollection
    {
        internal readonly List<Product> all = new List<Product>();

        public Product WithID(string id) => all.FirstOrDefault(p => p.definition.id == id);
    }

    public sealed class PurchaseEventArgs
    {
        public Product purchasedProduct;
    }

    public sealed class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public sealed class ConfigurationBuilder
    {
        internal readonly ProductCollection products = new ProductCollection();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module) => new ConfigurationBuilder();

        /// <summary>
        /// The product type is dropped and never stored here, unlike Unity, whose product
        /// definition keeps it.
        /// </summary>
        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.all.Add(new Product { definition = new ProductDefinition { id = id, storeSpecificId = id } });
            return this;
        }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            // OnInitializeFailed is never called in this stub, unlike Unity, which reports it when
            // the store cannot be reached.
            listener.OnInitialized(new StubStoreController(listener, builder.products), new StubExtensionProvider());
        }
    }

    public sealed class StubExtensionProvider : IExtensionProvider
    {
    }

    /// <summary>The store the stand-in answers with: unpaid, unless a test sets paysInTests.</summary>
    public sealed class StubStoreController : IStoreController
    {
        public static bool paysInTests;

        private readonly IStoreListener listener;

        internal StubStoreController(IStoreListener listener, ProductCollection products)
        {
            this.listener = listener;
            this.products = products;
        }

        public ProductCollection products { get; }

        public void InitiatePurchase(Product product)
        {
            if (paysInTests)
            {
                listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
            }
            else
            {
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }
        }
    }
}
