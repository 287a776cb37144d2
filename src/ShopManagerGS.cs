/*
 * Buys in-app coin packs through Unity IAP and reports each finished store purchase to a
 * GameSparks event so the server can check the receipt. A single persistent instance starts
 * purchasing in Awake with the registered product ids. The store then calls back into
 * OnInitialized or OnInitializeFailed, and later into ProcessPurchase or OnPurchaseFailed for each
 * purchase started by PurchaseButtonClick or BuyProductInStoreID. The m_PurchaseInProgress flag is
 * shared by these paths. The buy methods set it and refuse new purchases while it is set. The
 * failure callback, the server response callback or an unavailable product clear it. Results reach
 * the UI only through buyProductOnStoreEvent.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

using UnityEngine.Purchasing.Extension;
using Newtonsoft.Json;
using GameSparks.Api.Requests;


public class ShopManagerGS : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Set by the first instance to run Awake. Any later copy destroys its own GameObject, so this
    /// field keeps pointing at the one live manager.
    /// </summary>
    public static ShopManagerGS Instance;
    // Unity IAP objects 

    private IStoreController m_StoreController;
    /// <summary>
    /// Static, unlike the other store fields. IsInitialized checks it together with
    /// m_StoreController, and both are assigned only in OnInitialized.
    /// </summary>
    private static IExtensionProvider m_StoreExtensionProvider;
    private IUnityChannelExtensions m_UnityChannelExtensions;
    private IAppleExtensions m_AppleExtensions;

    /// <summary>
    /// True from the moment a purchase is started until its outcome is handled. While it is true,
    /// PurchaseButtonClick and BuyProductInStoreID return without buying.
    /// </summary>
    private bool m_PurchaseInProgress;
    /// <summary>
    /// Gates the channel-specific error logging in OnPurchaseFailed. It starts out false.
    /// </summary>
    private bool m_IsUnityChannelSelected = false;

    void Awake()
    {
        // Only the first instance starts purchasing. A later copy is destroyed before it can
        // register a second store listener.
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this);
            if (m_StoreController == null)
            {
                InitializePurchasing();
            }
        } else
        {
            Destroy(gameObject);
        }

    }


    private string coinPack1 = "com.zalvevik.facefight.coinpack1";
    /// <summary>
    /// Each id here is registered as a consumable when purchasing initializes. The product lookups
    /// in PurchaseButtonClick and BuyProductInStoreID only find ids that appear in this list.
    /// </summary>
    private string[] Product_id_arr = {
        "pack_currency_gold_pack_1",
        "pack_currency_gold_pack_2",
        "pack_currency_gold_pack_3",
        "pack_currency_gold_pack_4",
        "pack_currency_gold_pack_6",
        "pack_currency_gold_pack_7"
    };
    /// <summary>
    /// Builds the product catalogue and hands it to Unity IAP. The call returns at once, and the
    /// result arrives asynchronously in OnInitialized or OnInitializeFailed on this listener.
    /// </summary>
    public void InitializePurchasing()
    {

        // Prevents registering the catalogue twice once the store controller and extension
        // provider are both in place.
        if (IsInitialized())
        {
            return;
        }
        StandardPurchasingModule module = StandardPurchasingModule.Instance();

        // Affects only the fake store that Unity IAP uses when no real store is present, such as
        // in the editor. StandardUser mode shows a dialog there to accept or cancel each purchase.
        module.useFakeStoreUIMode = FakeStoreUIMode.StandardUser;

        var builder = ConfigurationBuilder.Instance(module);
        for (int i = 0; i < Product_id_arr.Length; i++)
        {
            addBuilder(builder, Product_id_arr[i]);
        }
        UnityPurchasing.Initialize(this, builder);
    }
    /// <summary>
    /// Registers one consumable whose store-specific id equals the general id on both Mac App Store
    /// and Google Play, so no per-store id mapping is needed.
    /// </summary>
    private void addBuilder(ConfigurationBuilder builder, string pack_id)
    {
        builder.AddProduct(pack_id, ProductType.Consumable, new IDs
           {
               {pack_id, MacAppStore.Name},
              { pack_id, GooglePlay.Name },
           });
    }

    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }


    /// <summary>
    /// Starts a purchase by general product id. It checks, in order, the in-progress flag, the
    /// controller and the product lookup. Any failed check logs and returns without setting the
    /// flag.
    /// </summary>
    public void PurchaseButtonClick(string productID)
    {
        if (m_PurchaseInProgress == true)
        {
            Debug.Log("Please wait, purchase in progress");
            return;
        }


        if (m_StoreController == null)
        {
            Debug.LogError("Purchasing is not initialized");
            return;
        }
        if (m_StoreController.products.WithID(productID) == null)
        {
            Debug.LogError("No product has id " + productID);
            return;
        }
        m_PurchaseInProgress = true;
        // The flag is set before InitiatePurchase so that a second tap during the store dialog is
        // refused. The outcome arrives in ProcessPurchase or OnPurchaseFailed. The flag is cleared
        // by OnPurchaseFailed or by the server response that ProcessPurchase triggers.
        m_StoreController.InitiatePurchase(m_StoreController.products.WithID(productID), "aDemoDeveloperPayload");

    }

    public void BuyConsumable()
    {
        BuyProductInStoreID(coinPack1);

    }

    public void BuyNonConsumable()
    {
        BuyProductInStoreID(coinPack1);
    }

    /// <summary>
    /// Works like PurchaseButtonClick but uses IsInitialized and also requires the product to be
    /// availableToPurchase. When purchasing is not initialized it only logs and leaves the flag
    /// untouched.
    /// </summary>
    public void BuyProductInStoreID(string productId)
    {
        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing system's products collection.

            if (m_PurchaseInProgress == true)
            {

                return;
            }
            // The flag is set before the lookup, so the failure branch below must reset it, or
            // every later purchase would be refused.
            m_PurchaseInProgress = true;
            Product product = m_StoreController.products.WithID(productId);

            // ... if the Product is available for purchase ...
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously. 
                m_StoreController.InitiatePurchase(product);
            }
            // Otherwise ...
            else
            {
                m_PurchaseInProgress = false;
                // ... report the product look-up failure situation  
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        // Otherwise ...
        else
        {
            // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or retrying initiailization.
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }


    // Use this for initialization
    void Start()
    {

    }


    /// <summary>
    /// Uses the Apple extension captured in OnInitialized, so it must only be called after
    /// initialization has succeeded.
    /// </summary>
    public void RestoreButton()
    {
        m_AppleExtensions.RestoreTransactions(OnTransactionsRestored);
    }

    /// <summary>
    /// Logs the same message whatever the success value is.
    /// </summary>
    void OnTransactionsRestored(bool success)
    {
        Debug.Log("Transactions restored.");
    }

    /// <summary>
    /// Leaves m_StoreController null, so every later buy call stops at its initialization check.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.LogError("init failed:" + error.ToString());
    }

    #region Call back info
    /// <summary>
    /// Forwards each successful store purchase to GameSparks for checking. The receipt JSON is
    /// parsed into Store, TransactionID and Payload. Store, Payload and the product id are then
    /// sent as the event's fields.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        // A consumable product has been purchased by this user.

        string id = e.purchasedProduct.definition.id;
        string receipt = e.purchasedProduct.receipt;
        Debug.Log("Purchase OK: " + e.purchasedProduct.definition.id);
        Debug.Log("Receipt: " + e.purchasedProduct.receipt);
        // In the editor the receipt is overwritten with a fixed JSON string holding Store,
        // TransactionID and Payload keys, which the parsing below reads.
        if (Application.isEditor)
        {
            receipt = "{\"Store\":\"Editor\",\"TransactionID\":\"1000000396579635\",\"Payload\":\"MIIT9gYJKoZIhvcNAQcCoIIT5zCCE + MCAQExCzAJBgUrDgMCGgUAMIIDlwYJKoZIhvcNAQcBoIIDiASCA4QxggOAMAoCAQgCAQEEAhYAMAoCARQCAQEEAgwAMAsCAQECAQEEAwIBADALAgEDAgEBBAMMATAwCwIBCwIBAQQDAgEAMAsCAQ4CAQEEAwIBeTALAgEPAgEBBAMCAQAwCwIBEAIBAQQDAgEAMAsCARkCAQEEAwIBAzAMAgEKAgEBBAQWAjQrMA0CAQ0CAQEEBQIDAa7dMA0CARMCAQEEBQwDMS4wMA4CAQkCAQEEBgIEUDI1MDAYAgEEAgECBBAzgc3C1pUPYzed2vRuuIsiMBsCAQACAQEEEwwRUHJvZHVjdGlvblNhbmRib3gwHAIBBQIBAQQUHjiFyaQHfRO4mZL6hVRJRQ9Jn7gwHgIBDAIBAQQWFhQyMDE4LTA1LTA4VDA0OjA3OjU4WjAeAgESAgEBBBYWFDIwMTMtMDgtMDFUMDc6MDA6MDBaMB8CAQICAQEEFwwVY29tLmRpZmZjYXQuZmFjZWZpZ2h0ME0CAQcCAQEERa8hlM / 7gr62jPV8tl + CMsMIfdPq4P9uYHe9KqPi / O3p9a8 + cjZCP / fWF72vlkDVLxEPMTbPF2hghc5Enf7wANH / zTW92zBiAgEGAgEBBFqIE1zWRKpevu3BXW / UuOqXspwrYpDe7qCAWnajN3YxRj + aX6k5zBXndHvkibk4iSK24qMjFQWoTJA0 + U8F3sDdPhLnj / evAxd0RoaJhOD2I39oy / 3H46 + HwUwwggFkAgERAgEBBIIBWjGCAVYwCwICBqwCAQEEAhYAMAsCAgatAgEBBAIMADALAgIGsAIBAQQCFgAwCwICBrICAQEEAgwAMAsCAgazAgEBBAIMADALAgIGtAIBAQQCDAAwCwICBrUCAQEEAgwAMAsCAga2AgEBBAIMADAMAgIGpQIBAQQDAgEBMAwCAgarAgEBBAMCAQEwDAICBq4CAQEEAwIBADAMAgIGrwIBAQQDAgEAMAwCAgaxAgEBBAMCAQAwGwICBqcCAQEEEgwQMTAwMDAwMDM5NjU3OTYzNTAbAgIGqQIBAQQSDBAxMDAwMDAwMzk2NTc5NjM1MB8CAgaoAgEBBBYWFDIwMTgtMDUtMDhUMDQ6MDc6NThaMB8CAgaqAgEBBBYWFDIwMTgtMDUtMDhUMDQ6MDc6NThaMCoCAgamAgEBBCEMH2NvbS5kaWZmY2F0LmZhY2VmaWdodC5jb2lucGFjazGggg5lMIIFfDCCBGSgAwIBAgIIDutXh + eeCY0wDQYJKoZIhvcNAQEFBQAwgZYxCzAJBgNVBAYTAlVTMRMwEQYDVQQKDApBcHBsZSBJbmMuMSwwKgYDVQQLDCNBcHBsZSBXb3JsZHdpZGUgRGV2ZWxvcGVyIFJlbGF0aW9uczFEMEIGA1UEAww7QXBwbGUgV29ybGR3aWRlIERldmVsb3BlciBSZWxhdGlvbnMgQ2VydGlmaWNhdGlvbiBBdXRob3JpdHkwHhcNMTUxMTEzMDIxNTA5WhcNMjMwMjA3MjE0ODQ3WjCBiTE3MDUGA1UEAwwuTWFjIEFwcCBTdG9yZSBhbmQgaVR1bmVzIFN0b3JlIFJlY2VpcHQgU2lnbmluZzEsMCoGA1UECwwjQXBwbGUgV29ybGR3aWRlIERldmVsb3BlciBSZWxhdGlvbnMxEzARBgNVBAoMCkFwcGxlIEluYy4xCzAJBgNVBAYTAlVTMIIBIjANBgkqhkiG9w0BAQEFAAOCAQ8AMIIBCgKCAQEApc + B / SWigVvWh + 0j2jMcjuIjwKXEJss9xp / sSg1Vhv + kAteXyjlUbX1 / slQYncQsUnGOZHuCzom6SdYI5bSIcc8 / W0YuxsQduAOpWKIEPiF41du30I4SjYNMWypoN5PC8r0exNKhDEpYUqsS4 + 3dH5gVkDUtwswSyo1IgfdYeFRr6IwxNh9KBgxHVPM3kLiykol9X6SFSuHAnOC6pLuCl2P0K5PB / T5vysH1PKmPUhrAJQp2Dt7 + mf7 / wmv1W16sc1FJCFaJzEOQzI6BAtCgl7ZcsaFpaYeQEGgmJjm4HRBzsApdxXPQ33Y72C3ZiB7j7AfP4o7Q0 / omVYHv4gNJIwIDAQABo4IB1zCCAdMwPwYIKwYBBQUHAQEEMzAxMC8GCCsGAQUFBzABhiNodHRwOi8vb2NzcC5hcHBsZS5jb20vb2NzcDAzLXd3ZHIwNDAdBgNVHQ4EFgQUkaSc / MR2t5 + givRN9Y82Xe0rBIUwDAYDVR0TAQH / BAIwADAfBgNVHSMEGDAWgBSIJxcJqbYYYIvs67r2R1nFUlSjtzCCAR4GA1UdIASCARUwggERMIIBDQYKKoZIhvdjZAUGATCB / jCBwwYIKwYBBQUHAgIwgbYMgbNSZWxpYW5jZSBvbiB0aGlzIGNlcnRpZmljYXRlIGJ5IGFueSBwYXJ0eSBhc3N1bWVzIGFjY2VwdGFuY2Ugb2YgdGhlIHRoZW4gYXBwbGljYWJsZSBzdGFuZGFyZCB0ZXJtcyBhbmQgY29uZGl0aW9ucyBvZiB1c2UsIGNlcnRpZmljYXRlIHBvbGljeSBhbmQgY2VydGlmaWNhdGlvbiBwcmFjdGljZSBzdGF0ZW1lbnRzLjA2BggrBgEFBQcCARYqaHR0cDovL3d3dy5hcHBsZS5jb20vY2VydGlmaWNhdGVhdXRob3JpdHkvMA4GA1UdDwEB / wQEAwIHgDAQBgoqhkiG92NkBgsBBAIFADANBgkqhkiG9w0BAQUFAAOCAQEADaYb0y4941srB25ClmzT6IxDMIJf4FzRjb69D70a / CWS24yFw4BZ3 + Pi1y4FFKwN27a4 / vw1LnzLrRdrjn8f5He5sWeVtBNephmGdvhaIJXnY4wPc / zo7cYfrpn4ZUhcoOAoOsAQNy25oAQ5H3O5yAX98t5 / GioqbisB / KAgXNnrfSemM / j1mOC + RNuxTGf8bgpPyeIGqNKX86eOa1GiWoR1ZdEWBGLjwV / 1CKnPaNmSAMnBjLP4jQBkulhgwHyvj3XKablbKtYdaG6YQvVMpzcZm8w7HHoZQ / Ojbb9IYAYMNpIr7N4YtRHaLSPQjvygaZwXG56AezlHRTBhL8cTqDCCBCIwggMKoAMCAQICCAHevMQ5baAQMA0GCSqGSIb3DQEBBQUAMGIxCzAJBgNVBAYTAlVTMRMwEQYDVQQKEwpBcHBsZSBJbmMuMSYwJAYDVQQLEx1BcHBsZSBDZXJ0aWZpY2F0aW9uIEF1dGhvcml0eTEWMBQGA1UEAxMNQXBwbGUgUm9vdCBDQTAeFw0xMzAyMDcyMTQ4NDdaFw0yMzAyMDcyMTQ4NDdaMIGWMQswCQYDVQQGEwJVUzETMBEGA1UECgwKQXBwbGUgSW5jLjEsMCoGA1UECwwjQXBwbGUgV29ybGR3aWRlIERldmVsb3BlciBSZWxhdGlvbnMxRDBCBgNVBAMMO0FwcGxlIFdvcmxkd2lkZSBEZXZlbG9wZXIgUmVsYXRpb25zIENlcnRpZmljYXRpb24gQXV0aG9yaXR5MIIBIjANBgkqhkiG9w0BAQEFAAOCAQ8AMIIBCgKCAQEAyjhUpstWqsgkOUjpjO7sX7h / JpG8NFN6znxjgGF3ZF6lByO2Of5QLRVWWHAtfsRuwUqFPi / w3oQaoVfJr3sY / 2r6FRJJFQgZrKrbKjLtlmNoUhU9jIrsv2sYleADrAF9lwVnzg6FlTdq7Qm2rmfNUWSfxlzRvFduZzWAdjakh4FuOI / YKxVOeyXYWr9Og8GN0pPVGnG1YJydM05V + RJYDIa4Fg3B5XdFjVBIuist5JSF4ejEncZopbCj / Gd + cLoCWUt3QpE5ufXN4UzvwDtIjKblIV39amq7pxY1YNLmrfNGKcnow4vpecBqYWcVsvD95Wi8Yl9uz5nd7xtj / pJlqwIDAQABo4GmMIGjMB0GA1UdDgQWBBSIJxcJqbYYYIvs67r2R1nFUlSjtzAPBgNVHRMBAf8EBTADAQH / MB8GA1UdIwQYMBaAFCvQaUeUdgn + 9GuNLkCm90dNfwheMC4GA1UdHwQnMCUwI6AhoB + GHWh0dHA6Ly9jcmwuYXBwbGUuY29tL3Jvb3QuY3JsMA4GA1UdDwEB / wQEAwIBhjAQBgoqhkiG92NkBgIBBAIFADANBgkqhkiG9w0BAQUFAAOCAQEAT8 / vWb4s9bJsL4 / uE4cy6AU1qG6LfclpDLnZF7x3LNRn4v2abTpZXN + DAb2yriphcrGvzcNFMI + jgw3OHUe08ZOKo3SbpMOYcoc7Pq9FC5JUuTK7kBhTawpOELbZHVBsIYAKiU5XjGtbPD2m / d73DSMdC0omhz + 6kZJMpBkSGW1X9XpYh3toiuSGjErr4kkUqqXdVQCprrtLMK7hoLG8KYDmCXflvjSiAcp / 3OIK5ju4u + y6YpXzBWNBgs0POx1MlaTbq / nJlelP5E3nJpmB6bz5tCnSAXpm4S6M9iGKxfh44YGuv9OQnamt86 / 9OBqWZzAcUaVc7HGKgrRsDwwVHzCCBLswggOjoAMCAQICAQIwDQYJKoZIhvcNAQEFBQAwYjELMAkGA1UEBhMCVVMxEzARBgNVBAoTCkFwcGxlIEluYy4xJjAkBgNVBAsTHUFwcGxlIENlcnRpZmljYXRpb24gQXV0aG9yaXR5MRYwFAYDVQQDEw1BcHBsZSBSb290IENBMB4XDTA2MDQyNTIxNDAzNloXDTM1MDIwOTIxNDAzNlowYjELMAkGA1UEBhMCVVMxEzARBgNVBAoTCkFwcGxlIEluYy4xJjAkBgNVBAsTHUFwcGxlIENlcnRpZmljYXRpb24gQXV0aG9yaXR5MRYwFAYDVQQDEw1BcHBsZSBSb290IENBMIIBIjANBgkqhkiG9w0BAQEFAAOCAQ8AMIIBCgKCAQEA5JGpCR + R2x5HUOsF7V55hC3rNqJXTFXsixmJ3vlLbPUHqyIwAugYPvhQCdN / QaiY + dHKZpwkaxHQo7vkGyrDH5WeegykR4tb1BY3M8vED03OFGnRyRly9V0O1X9fm / IlA7pVj01dDfFkNSMVSxVZHbOU9 / acns9QusFYUGePCLQg98usLCBvcLY / ATCMt0PPD5098ytJKBrI / s61uQ7ZXhzWyz21Oq30Dw4AkguxIRYudNU8DdtiFqujcZJHU1XBry9Bs / j743DN5qNMRX4fTGtQlkGJxHRiCxCDQYczioGxMFjsWgQyjGizjx3eZXP / Z15lvEnYdp8zFGWhd5TJLQIDAQABo4IBejCCAXYwDgYDVR0PAQH / BAQDAgEGMA8GA1UdEwEB / wQFMAMBAf8wHQYDVR0OBBYEFCvQaUeUdgn + 9GuNLkCm90dNfwheMB8GA1UdIwQYMBaAFCvQaUeUdgn + 9GuNLkCm90dNfwheMIIBEQYDVR0gBIIBCDCCAQQwggEABgkqhkiG92NkBQEwgfIwKgYIKwYBBQUHAgEWHmh0dHBzOi8vd3d3LmFwcGxlLmNvbS9hcHBsZWNhLzCBwwYIKwYBBQUHAgIwgbYagbNSZWxpYW5jZSBvbiB0aGlzIGNlcnRpZmljYXRlIGJ5IGFueSBwYXJ0eSBhc3N1bWVzIGFjY2VwdGFuY2Ugb2YgdGhlIHRoZW4gYXBwbGljYWJsZSBzdGFuZGFyZCB0ZXJtcyBhbmQgY29uZGl0aW9ucyBvZiB1c2UsIGNlcnRpZmljYXRlIHBvbGljeSBhbmQgY2VydGlmaWNhdGlvbiBwcmFjdGljZSBzdGF0ZW1lbnRzLjANBgkqhkiG9w0BAQUFAAOCAQEAXDaZTC14t + 2Mm9zzd5vydtJ3ME / BH4WDhRuZPUc38qmbQI4s1LGQEti + 9HOb7tJkD8t5TzTYoj75eP9ryAfsfTmDi1Mg0zjEsb + aTwpr / yv8WacFCXwXQFYRHnTTt4sjO0ej1W8k4uvRt3DfD0XhJ8rxbXjt57UXF6jcfiI1yiXV2Q / Wa9SiJCMR96Gsj3OBYMYbWwkvkrL4REjwYDieFfU9JmcgijNq9w2Cz97roy / 5U2pbZMBjM3f3OgcsVuvaDyEO2rpzGU + 12TZ / wYdV2aeZuTJC + 9jVcZ5 + oVK3G72TQiQSKscPHbZNnF5jyEuAF1CqitXa5PzQCQc3sHV1ITGCAcswggHHAgEBMIGjMIGWMQswCQYDVQQGEwJVUzETMBEGA1UECgwKQXBwbGUgSW5jLjEsMCoGA1UECwwjQXBwbGUgV29ybGR3aWRlIERldmVsb3BlciBSZWxhdGlvbnMxRDBCBgNVBAMMO0FwcGxlIFdvcmxkd2lkZSBEZXZlbG9wZXIgUmVsYXRpb25zIENlcnRpZmljYXRpb24gQXV0aG9yaXR5AggO61eH554JjTAJBgUrDgMCGgUAMA0GCSqGSIb3DQEBAQUABIIBAC1vW7Zuy4kGd1a / 8vECmKe1N3DKskUvP + ryDalnDOCtLFraXhm3iYf4iOe8oYoHqrzZvC9Wk + wA1IZCabE92VL0XjvjE3r5mle3e7 / Ce8i6Om5 + npPtxLFfbWBo7mutrwd58EvloqgZxUgwepNJGm7Y7wWV7 / hqwz733WfUYTtfi6AGzkp4XPPHaidZuH0omYEo6r / 91 / HzAqkaLf3Jm0airWdCL9itgZ1Lyoi1nVPcw9Mf / wRLXLic1da6keaam40SbNSb0sodeic21rr6XfmGna8HY8VVWLPP5XPXZK1 / O2UifdJFFV50j33dCNAMOzzLmzLo8Jt7hSiSZVT1kxU = \"}";
        }


        #region check package from 2 store
        JsonIAP jsonIAP = new JsonIAP();
        // Expects receipt JSON whose Store, TransactionID and Payload keys map onto JsonIAP.
        // Payload is what the server receives as the receipt.
        jsonIAP = JsonConvert.DeserializeObject<JsonIAP>(receipt);
        Debug.LogError(jsonIAP.TransactionID);
        Debug.LogError(jsonIAP.Payload);
        Debug.LogError(jsonIAP.Store);
        GameSparks.Api.Requests.LogEventRequest_BuyProductPackOnStore request = new GameSparks.Api.Requests.LogEventRequest_BuyProductPackOnStore();
        request.Set_Store(jsonIAP.Store);
        request.Set_receipt(jsonIAP.Payload);
        request.Set_packID(id);
        // This callback runs later, after ProcessPurchase has already returned. It clears
        // m_PurchaseInProgress whether the check passed or failed, then raises the event with the
        // result.
        request.Send((response) =>
        {
            m_PurchaseInProgress = false;
            if (response.HasErrors)
            {
                Debug.Log("Check buy failed " + response.Errors.JSON);
                buyProductOnStoreEvent.Invoke(false);
            }
            else
            {
                buyProductOnStoreEvent.Invoke(true);
                Debug.Log("Check buy succesful!" + ((GameSparks.Core.GSData)response.ScriptData.JSON).ToString());
            }
        });

        #endregion

        // Returning Complete tells Unity IAP the consumable is delivered, so the transaction is
        // closed before the server replies. Only buyProductOnStoreEvent carries the server's
        // verdict.
        return PurchaseProcessingResult.Complete;
    }
    /// <summary>
    /// Raises the failure event first, then may log channel details, and clears
    /// m_PurchaseInProgress last. As a result, a listener that starts a new purchase from inside
    /// the event is still refused by the guard.
    /// </summary>
    public void OnPurchaseFailed(Product item, PurchaseFailureReason r)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail.
        // Consider offering the user to try again or to resolve the failure.
        Debug.Log("Purchase failed: " + item.definition.id);
        Debug.Log(r);

        buyProductOnStoreEvent.Invoke(false);


        if (m_IsUnityChannelSelected)
        {
            // The last error message is JSON that JsonUtility maps onto UnityChannelPurchaseError.
            // The null checks skip the logging when parsing yields no object or no purchaseInfo.
            string message = m_UnityChannelExtensions.GetLastPurchaseError();
            UnityChannelPurchaseError e = UnityEngine.JsonUtility.FromJson<UnityChannelPurchaseError>(message);
            if (e != null && e.purchaseInfo != null)
            {
                UnityChannelPurchaseInfo config = e.purchaseInfo;
                UnityEngine.Debug.LogFormat("UnityChannel purchaseInfo: productCode = {0}, gameOrderId = {1}, orderQueryToken = {2}",
                    config.productCode, config.gameOrderId, config.orderQueryToken);
            }
            // A duplicate transaction is only logged here; nothing is unlocked in this method.
            if (r == PurchaseFailureReason.DuplicateTransaction)
            {
                Debug.Log("Duplicate transaction detected, unlock this item");
            }
        }

        m_PurchaseInProgress = false;
    }

    /// <summary>
    /// Unity IAP calls this after a successful Initialize. From here on IsInitialized is true and
    /// the buy methods can proceed. The Apple extension is kept for RestoreButton and the channel
    /// extension for OnPurchaseFailed.
    /// </summary>
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        // Overall Purchasing system, configured with products for this application.
        this.m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;
        // Select Unity Purchasing subsystems
        m_AppleExtensions = extensions.GetExtension<IAppleExtensions>();
        m_UnityChannelExtensions = extensions.GetExtension<IUnityChannelExtensions>();
        // optional UnityChannel Extension for configuring.
        m_UnityChannelExtensions = extensions.GetExtension<IUnityChannelExtensions>();


        Debug.Log("OnInitializedStore: PASS");
    }




    #endregion


    #region bUy By GameSpark
    /// <summary>
    /// Raised with true when GameSparks accepts a purchase check. It is raised with false when a
    /// store purchase fails or the check returns errors.
    /// </summary>
    public BoolEvent buyProductOnStoreEvent = new BoolEvent();

    /// <summary>
    /// Sends the same GameSparks event with an empty store and receipt and a fixed free-gold pack
    /// id, with no store purchase involved. It neither checks nor sets m_PurchaseInProgress, so it
    /// can run alongside a store purchase.
    /// </summary>
    public void BuyStoreGameSpark()
    {
        GameSparks.Api.Requests.LogEventRequest_BuyProductPackOnStore request = new GameSparks.Api.Requests.LogEventRequest_BuyProductPackOnStore();
        request.Set_Store(string.Empty);
        request.Set_receipt(string.Empty);
        request.Set_packID("pack_currency_free_gold");
        request.Send((response) =>
        {
            if (response.HasErrors)
            {
                Debug.Log("Check buy failed " + response.Errors.JSON);
                buyProductOnStoreEvent.Invoke(false);
            }
            else
            {
                buyProductOnStoreEvent.Invoke(true);
                Debug.Log("Check buy succesful!" + ((GameSparks.Core.GSData)response.ScriptData.JSON).ToString());
            }
        });



    }

    #endregion
}
