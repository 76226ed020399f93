// Stand-in for Unity IAP (UnityEngine.Purchasing): a billing service that initialises with the configured products and
// no receipts, and answers every purchase as not paid (OnPurchaseFailed). Only a test's own call may make it answer
// paid: StandardPurchasingModule.PayNext = true makes the next purchase go through ProcessPurchase. As a real store
// does, a paid non-consumable keeps its receipt and is reported with it at the next start of the same test process;
// receipts live in memory only (per save folder), so no file and no new process owns anything.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable }
    public enum PurchaseFailureReason { PaymentDeclined, UserCancelled }
    public enum PurchaseProcessingResult { Complete }
    public enum InitializationFailureReason { }

    public interface IExtensionProvider { }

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

    public class ProductDefinition
    {
        public string id { get; internal set; }
        public ProductType type { get; internal set; }
    }

    public class ProductMetadata
    {
        public string localizedPriceString { get; internal set; }
    }

    public class Product
    {
        public ProductDefinition definition { get; internal set; }
        public ProductMetadata metadata { get; internal set; }
        public bool hasReceipt { get; internal set; }
        public bool availableToPurchase { get; internal set; }
    }

    public class ProductCollection
    {
        internal readonly List<Product> all = new List<Product>();
        public Product WithID(string id) { return all.FirstOrDefault(p => p.definition.id == id); }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; internal set; }
    }

    public class StandardPurchasingModule
    {
        // Test hook: the next purchase is paid (ProcessPurchase) instead of failed. Only tests set it.
        public static bool PayNext;

        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<Product> products = new List<Product>();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(); }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            // A plain price from the product id.
            decimal price = 0.99m + id.Sum(c => (int)c) % 10;
            products.Add(new Product
            {
                definition = new ProductDefinition { id = id, type = type },
                metadata = new ProductMetadata { localizedPriceString = "$" + price.ToString(System.Globalization.CultureInfo.InvariantCulture) },
                availableToPurchase = true
            });
            return this;
        }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new Store { listener = listener };
            store.products.all.AddRange(builder.products);
            foreach (var p in store.products.all) p.hasReceipt = Store.Receipts.Contains(p.definition.id);
            Engine.Post(() => listener.OnInitialized(store, store));
        }

        class Store : IStoreController, IExtensionProvider
        {
            internal IStoreListener listener;
            public ProductCollection products { get; } = new ProductCollection();
            // Readonly, so a new start in the same process (Engine.Reset) keeps what a test paid.
            static readonly Dictionary<string, HashSet<string>> receipts = new Dictionary<string, HashSet<string>>();

            internal static HashSet<string> Receipts
            {
                get
                {
                    if (!receipts.TryGetValue(Application.persistentDataPath, out var owned))
                        receipts[Application.persistentDataPath] = owned = new HashSet<string>();
                    return owned;
                }
            }

            public void InitiatePurchase(Product product)
            {
                bool paid = StandardPurchasingModule.PayNext;
                StandardPurchasingModule.PayNext = false;
                Debug.Log("Purchasing: " + product.definition.id + (paid ? " paid" : " not paid"));
                if (paid && product.definition.type == ProductType.NonConsumable)
                    Receipts.Add(product.definition.id);
                if (paid)
                    Engine.Post(() => listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product }));
                else
                    Engine.Post(() => listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined));
            }
        }
    }
}
