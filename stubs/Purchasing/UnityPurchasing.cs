// Stand-in for Unity IAP (UnityEngine.Purchasing, .Extension, .Security) and the store behind it: prices come from a price list (LoadPrices; a product not listed is unavailable and has no price); billing answers unpaid (a purchase fails) unless a test's own call sets it paid; the receipt validator refuses every receipt; the store key classes hold no key.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum PurchaseFailureReason { PaymentDeclined }
    public enum InitializationFailureReason { NoProductsAvailable }

    public static class GooglePlay
    {
        public const string Name = "GooglePlay";
    }

    /// <summary>Store ids of a product, by store name: the store here sells by product id, so they are not kept.</summary>
    public class IDs : IEnumerable
    {
        public void Add(string id, params string[] stores) { }
        IEnumerator IEnumerable.GetEnumerator() { yield break; }
    }

    public class ProductDefinition
    {
        public string id { get; private set; }
        internal ProductDefinition(string id) { this.id = id; }
    }

    public class ProductMetadata
    {
        public string localizedPriceString { get; private set; }
        public string localizedDescription { get; private set; }
        internal ProductMetadata(string price, string description) { localizedPriceString = price; localizedDescription = description; }
    }

    public class Product
    {
        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; private set; }
        public bool availableToPurchase { get; private set; }
        public string receipt { get; internal set; }
        internal Product(ProductDefinition definition, ProductMetadata metadata, bool available) { this.definition = definition; this.metadata = metadata; availableToPurchase = available; }
    }

    public class ProductCollection
    {
        readonly List<Product> products;
        internal ProductCollection(List<Product> products) { this.products = products; }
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
            products.RemoveAll(p => p.id == id);
            products.Add(new ProductDefinition(id));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        /// <summary>The store's localized prices by product id: the products it sells.</summary>
        static readonly Dictionary<string, string> precios = new Dictionary<string, string>();

        /// <summary>False: every purchase is declined (unpaid). Only a test's own call sets it; the receipt it then gets
        /// is still refused by CrossPlatformValidator.</summary>
        public static bool PaidByTest;

        /// <summary>Replaces the store's price list with the JSON file's (an object: product id to localized price).</summary>
        public static void LoadPrices(string path)
        {
            precios.Clear();
            foreach (KeyValuePair<string, string> p in JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path))) precios[p.Key] = p.Value;
        }

        /// <summary>Answers on the engine's frame loop: OnInitialized with the configured products (those the price
        /// list holds available, with their price; the others unavailable, with no price), or OnInitializeFailed
        /// when none is available.</summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var productos = builder.products.Select(d => new Product(d, new ProductMetadata(precios.ContainsKey(d.id) ? precios[d.id] : "", ""), precios.ContainsKey(d.id))).ToList();
            EngineLoop.Post(delegate
            {
                if (!productos.Any(p => p.availableToPurchase)) listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                else listener.OnInitialized(new Controlador(listener, new ProductCollection(productos)), new Extensiones());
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
                EngineLoop.Post(delegate
                {
                    if (!PaidByTest)
                    {
                        listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                        return;
                    }
                    product.receipt = "{\"Store\":\"" + GooglePlay.Name + "\",\"TransactionID\":\"test." + (++compras) + "\",\"Payload\":\"\"}";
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
