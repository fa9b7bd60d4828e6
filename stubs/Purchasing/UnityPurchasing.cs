// Stand-in for Unity IAP (UnityEngine.Purchasing, .Extension, .Security) and the store behind it: billing answers unpaid (a purchase fails) unless a test's own call sets it paid; the receipt validator refuses every receipt; the store key classes hold no key.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum PurchaseFailureReason { PurchasingUnavailable, ProductUnavailable, UserCancelled, PaymentDeclined, Unknown }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

    public static class GooglePlay
    {
        public const string Name = "GooglePlay";
    }

    /// <summary>Store ids of a product, by store name.</summary>
    public class IDs : IEnumerable<KeyValuePair<string, string>>
    {
        readonly Dictionary<string, string> ids = new Dictionary<string, string>();
        public void Add(string id, params string[] stores) { foreach (string s in stores) ids[s ?? ""] = id; }
        public IEnumerator<KeyValuePair<string, string>> GetEnumerator() { return ids.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class ProductDefinition
    {
        public string id { get; private set; }
        public string storeSpecificId { get; private set; }
        public ProductType type { get; private set; }
        internal ProductDefinition(string id, string storeSpecificId, ProductType type) { this.id = id; this.storeSpecificId = storeSpecificId; this.type = type; }
    }

    public class ProductMetadata
    {
        public string localizedPriceString { get; private set; }
        public string localizedTitle { get; private set; }
        public string localizedDescription { get; private set; }
        internal ProductMetadata(string price, string title, string description) { localizedPriceString = price; localizedTitle = title; localizedDescription = description; }
    }

    public class Product
    {
        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; private set; }
        public bool availableToPurchase { get; private set; }
        public string receipt { get; internal set; }
        public string transactionID { get; internal set; }
        internal Product(ProductDefinition definition, ProductMetadata metadata) { this.definition = definition; this.metadata = metadata; availableToPurchase = true; }
    }

    public class ProductCollection
    {
        readonly List<Product> products;
        internal ProductCollection(List<Product> products) { this.products = products; }
        public Product[] all { get { return products.ToArray(); } }
        public Product WithID(string id) { return products.FirstOrDefault(p => p.definition.id == id); }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; private set; }
        internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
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
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        static readonly StandardPurchasingModule instancia = new StandardPurchasingModule();
        public static StandardPurchasingModule Instance() { return instancia; }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }

        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            string especifico = storeIDs == null ? id : storeIDs.Where(p => p.Key == GooglePlay.Name).Select(p => p.Value).FirstOrDefault() ?? id;
            products.RemoveAll(p => p.id == id);
            products.Add(new ProductDefinition(id, especifico, type));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        /// <summary>The store's prices by product id; a product not listed costs DefaultPrice.</summary>
        public static readonly Dictionary<string, string> Prices = new Dictionary<string, string>();
        public const string DefaultPrice = "0,99 €";

        /// <summary>False: every purchase is declined (unpaid). Only a test's own call sets it; the receipt it then gets
        /// is still refused by CrossPlatformValidator.</summary>
        public static bool PaidByTest;

        /// <summary>Answers on the engine's frame loop: OnInitialized with the configured products, or
        /// OnInitializeFailed when none was configured.</summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var productos = builder.products.Select(d => new Product(d, new ProductMetadata(Precio(d.id), d.id, ""))).ToList();
            Post(delegate
            {
                if (productos.Count == 0) listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                else listener.OnInitialized(new Controlador(listener, new ProductCollection(productos)), new Extensiones());
            });
        }

        static string Precio(string id)
        {
            string precio;
            return Prices.TryGetValue(id, out precio) ? precio : DefaultPrice;
        }

        internal static void Post(Action action)
        {
            EngineLoop.Call(delegate
            {
                SynchronizationContext.Current.Post(_ =>
                {
                    try { action(); }
                    catch (Exception e) { Debug.LogException(e); }
                }, null);
            });
        }

        sealed class Extensiones : IExtensionProvider { }

        sealed class Controlador : IStoreController
        {
            readonly IStoreListener listener;
            int compras;
            public ProductCollection products { get; private set; }
            internal Controlador(IStoreListener listener, ProductCollection products) { this.listener = listener; this.products = products; }

            public void InitiatePurchase(Product product)
            {
                Post(delegate
                {
                    if (!PaidByTest)
                    {
                        listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                        return;
                    }
                    product.transactionID = "test." + (++compras);
                    product.receipt = "{\"Store\":\"" + GooglePlay.Name + "\",\"TransactionID\":\"" + product.transactionID + "\",\"Payload\":\"\"}";
                    listener.ProcessPurchase(new PurchaseEventArgs(product));
                });
            }
        }
    }
}

namespace UnityEngine.Purchasing.Extension
{
    public interface IPurchasingModule { }
    public interface IExtensionProvider { }
}

namespace UnityEngine.Purchasing.Security
{
    public class IAPSecurityException : Exception
    {
        public IAPSecurityException(string message) : base(message) { }
    }

    /// <summary>Checks a receipt's signature against the store keys; this build holds no key, so every receipt is refused.</summary>
    public class CrossPlatformValidator
    {
        public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId) { }

        public void Validate(string unityIAPReceipt)
        {
            throw new IAPSecurityException("No store key: the receipt can't be verified.");
        }
    }

    /// <summary>The Google Play store key: none in this build.</summary>
    public static class GooglePlayTangle
    {
        public static byte[] Data() { return new byte[0]; }
    }

    /// <summary>The Apple root certificate: none in this build.</summary>
    public static class AppleTangle
    {
        public static byte[] Data() { return new byte[0]; }
    }
}
