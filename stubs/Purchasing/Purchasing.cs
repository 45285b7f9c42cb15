// Stand-in for Unity IAP (a billing service is not rebuilt): it initialises, knows the products the
// builder adds, and answers every purchase unpaid through OnPurchaseFailed, a little later as a store
// would. Only a test's own call to StoreStandIn.ApproveNextPurchase makes the next purchase go
// through ProcessPurchase with a receipt.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing.Extension
{
    public interface IStoreExtension { }
    public interface IPurchasingModule { }
}

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

    public class ProductDefinition { public string id, storeSpecificId; public ProductType type; }
    public class ProductMetadata { public decimal localizedPrice; }
    public class Product
    {
        public ProductDefinition definition;
        public ProductMetadata metadata = new ProductMetadata();
        public string receipt, transactionID;
    }
    public class ProductCollection
    {
        internal readonly List<Product> list = new List<Product>();
        public Product[] all => list.ToArray();
        public Product WithID(string id) => list.FirstOrDefault(p => p.definition.id == id);
    }
    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; }
        public PurchaseEventArgs(Product p) { purchasedProduct = p; }
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(string productId);
    }
    public interface IExtensionProvider { T GetExtension<T>() where T : IStoreExtension; }
    public interface IAppleExtensions : IStoreExtension { void RestoreTransactions(Action<bool> callback); }
    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public class StandardPurchasingModule : IPurchasingModule { public static StandardPurchasingModule Instance() => new StandardPurchasingModule(); }
    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> defs = new List<ProductDefinition>();
        public static ConfigurationBuilder Instance(IPurchasingModule m) => new ConfigurationBuilder();
        public ConfigurationBuilder AddProduct(string id, ProductType t) { defs.Add(new ProductDefinition { id = id, storeSpecificId = id, type = t }); return this; }
    }

    public static class StoreStandIn
    {
        internal static bool approveNext;
        /// <summary>For tests only: the next purchase is paid.</summary>
        public static void ApproveNextPurchase() => approveNext = true;
    }

    public static class UnityPurchasing
    {
        class Store : IStoreController, IExtensionProvider
        {
            public IStoreListener listener;
            public ProductCollection products { get; } = new ProductCollection();
            /// <summary>
            /// Every extension is null in this stub, so GetExtension&lt;IAppleExtensions&gt;()
            /// gives null and calling RestoreTransactions on it throws. Unity IAP returns an
            /// extension object instead.
            /// </summary>
            public T GetExtension<T>() where T : IStoreExtension => default;
            public void InitiatePurchase(string id)
            {
                Engine.Log("[store] purchase requested: " + id);
                var p = products.WithID(id);
                bool paid = StoreStandIn.approveNext && p != null;
                StoreStandIn.approveNext = false;
                float at = Time.unscaledTime + 1;
                Action answer = null;
                answer = () =>
                {
                    if (Time.unscaledTime < at) return;
                    Engine.BeforeUpdate -= answer;
                    if (paid)
                    {
                        p.transactionID = Guid.NewGuid().ToString("N");
                        p.receipt = "{\"Store\":\"StandIn\",\"TransactionID\":\"" + p.transactionID + "\",\"Payload\":\"\"}";
                        Engine.Log("[store] purchase paid: " + id);
                        // The returned PurchaseProcessingResult is ignored here, so Pending has no
                        // effect. Unity IAP keeps a pending purchase until it is confirmed.
                        listener.ProcessPurchase(new PurchaseEventArgs(p));
                    }
                    else
                    {
                        Engine.Log("[store] purchase not paid: " + id);
                        listener.OnPurchaseFailed(p ?? new Product { definition = new ProductDefinition { id = id, storeSpecificId = id } },
                            p == null ? PurchaseFailureReason.ProductUnavailable : PurchaseFailureReason.PaymentDeclined);
                    }
                };
                Engine.BeforeUpdate += answer;
            }
        }
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var s = new Store { listener = listener };
            // Each product gets the same fixed price in this stub, whereas Unity IAP fills the
            // metadata from the store.
            foreach (var d in builder.defs) s.products.list.Add(new Product { definition = d, metadata = new ProductMetadata { localizedPrice = 1.99m } });
            Engine.Log("[store] initialised with " + string.Join(", ", builder.defs.Select(d => d.id)));
            // OnInitialized is called synchronously inside Initialize and OnInitializeFailed is
            // never called. Unity IAP initialises asynchronously and can fail.
            listener.OnInitialized(s, s);
        }
    }
}
