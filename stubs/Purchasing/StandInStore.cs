// Stand-in for the billing service behind Unity IAP (Google Play billing). Initialisation succeeds
// with the configured products, all available to purchase; every purchase answers unpaid
// (OnPurchaseFailed with PaymentDeclined), unless a test's own call has set
// StandInStore.PayPurchases. Answers come on a later frame, as the store's do.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using StandIns;

namespace UnityEngine.Purchasing
{
    /// <summary>
    /// The stand-in store's one switch. False (unpaid) unless a test sets it; nothing in the
    /// stand-ins, no setting and no start sets it.
    /// </summary>
    public static class StandInStore
    {
        public static bool PayPurchases;
    }

    internal sealed class StandInStoreController : IStoreController, IExtensionProvider, IAppleExtensions, IUnityChannelExtensions
    {
        // The store's receiver object, through which its answers come.
        private const string CallbackReceiver = "IAPUtil";
        private readonly IStoreListener _listener;
        private readonly ProductCollection _products;
        private bool _purchaseInProgress;
        private string _lastPurchaseError = string.Empty;

        private StandInStoreController(IStoreListener listener, ProductCollection products)
        {
            _listener = listener;
            _products = products;
        }

        public ProductCollection products
        {
            get { return _products; }
        }

        internal static void Initialize(IStoreListener listener, List<ProductDefinition> definitions)
        {
            if (definitions.Count == 0)
            {
                CallbackPump.Post(CallbackReceiver, () => listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable));
                return;
            }
            Product[] all = new Product[definitions.Count];
            for (int i = 0; i < all.Length; i++)
            {
                all[i] = new Product(definitions[i]);
            }
            StandInStoreController controller = new StandInStoreController(listener, new ProductCollection(all));
            CallbackPump.Post(CallbackReceiver, () =>
            {
                Debug.Log("UnityIAP: initialized with " + all.Length + " products");
                listener.OnInitialized(controller, controller);
            });
        }

        public void InitiatePurchase(Product product)
        {
            InitiatePurchase(product, string.Empty);
        }

        public void InitiatePurchase(Product product, string payload)
        {
            if (product == null)
            {
                Debug.LogWarning("UnityIAP: trying to purchase a null product");
                return;
            }
            if (_purchaseInProgress)
            {
                Fail(product, PurchaseFailureReason.ExistingPurchasePending);
                return;
            }
            if (!product.availableToPurchase)
            {
                Fail(product, PurchaseFailureReason.ProductUnavailable);
                return;
            }
            _purchaseInProgress = true;
            // The switch is read when the purchase starts, so changing it before the answer
            // arrives does not change this purchase's outcome.
            bool paid = StandInStore.PayPurchases;
            Debug.Log("UnityIAP: purchase of " + product.definition.id + " started");
            CallbackPump.Post(CallbackReceiver, () =>
            {
                _purchaseInProgress = false;
                if (!paid)
                {
                    Debug.Log("UnityIAP: payment for " + product.definition.id + " declined");
                    Answer(product, PurchaseFailureReason.PaymentDeclined);
                    return;
                }
                string transactionId = Guid.NewGuid().ToString("N");
                // Unlike a Google Play receipt, the Payload here is plain text, with no purchase
                // data or signature inside.
                product.receipt = JsonConvert.SerializeObject(new Dictionary<string, string>
                {
                    { "Store", "fake" },
                    { "TransactionID", transactionId },
                    { "Payload", "stand-in store receipt for " + product.definition.id + (string.IsNullOrEmpty(payload) ? string.Empty : ", payload " + payload) }
                });
                PurchaseProcessingResult result = _listener.ProcessPurchase(new PurchaseEventArgs(product));
                Debug.Log("UnityIAP: purchase of " + product.definition.id + " paid, " + result);
            });
        }

        public T GetExtension<T>() where T : Extension.IStoreExtension
        {
            return this is T extension ? extension : default(T);
        }

        public void RestoreTransactions(Action<bool> callback)
        {
            // This store keeps no past purchases, so a restore finds nothing.
            CallbackPump.Post(CallbackReceiver, () =>
            {
                Debug.Log("UnityIAP: restore finished, nothing to restore");
                if (callback != null)
                {
                    callback(true);
                }
            });
        }

        public string GetLastPurchaseError()
        {
            return _lastPurchaseError;
        }

        private void Fail(Product product, PurchaseFailureReason reason)
        {
            CallbackPump.Post(CallbackReceiver, () => Answer(product, reason));
        }

        private void Answer(Product product, PurchaseFailureReason reason)
        {
            UnityChannelPurchaseError error = new UnityChannelPurchaseError
            {
                error = reason.ToString(),
                purchaseInfo = new UnityChannelPurchaseInfo { productCode = product.definition.id, gameOrderId = string.Empty, orderQueryToken = string.Empty }
            };
            _lastPurchaseError = JsonConvert.SerializeObject(error);
            _listener.OnPurchaseFailed(product, reason);
        }
    }
}
