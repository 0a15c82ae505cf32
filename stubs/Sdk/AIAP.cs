// Stand-in for the AIAP Android billing plugin (the IIAP store): nothing is paid, so every started transaction fails.
using System;
using System.Collections.Generic;
using System.Linq;
using Zenmetor.IAP;

/// <summary>
/// The store. Callbacks wait in a queue while the store is not processing. A started transaction
/// fails (unpaid), so the store never holds a completed purchase.
/// </summary>
public class AIAP_Wrapper : IIAP
{
    /// <summary>
    /// Google Play billing's BILLING_RESPONSE_RESULT_ERROR.
    /// </summary>
    const int BillingResponseError = 6;

    class Product : IIAPProduct
    {
        public string ProductId;
    }

    public static AIAP_Wrapper Instance { get; private set; }

    /// <summary>
    /// Set when a transaction starts: the store's purchase screen has the app.
    /// </summary>
    public bool mProcessing;

    public event Action<string, int, string, string> onTransactionCompleted;
    public event Action<string, string, int> onTransactionFailed;
    public event Action<string> onTransactionCancelled;
    public event Action<string, int, string, string> onTransactionRestored;
    public event Action<string> onTransactionStarted;
    public event Action<string> onTransactionDeferred;
    public event Action<bool> onProductsValidated;
    public event Action<string, int> onProductsValidationFailed;
    public event Action onFinishedRestoring;
    public event Action<string, int> onFinishedRestoringWithError;
    public event Action<string[]> onStartedProductsValidation;
    public event Action onStartedRestoring;

    readonly List<Action> pending = new List<Action>();
    readonly List<Product> validated = new List<Product>();
    bool processing;

    /// <summary>
    /// Makes the store; it is the IIAP the game buys through.
    /// </summary>
    public static IIAP Init()
    {
        if (Instance == null)
        {
            Instance = new AIAP_Wrapper();
        }
        return Instance;
    }

    public void StartProcessing()
    {
        processing = true;
        Deliver();
    }

    public void StopProcessing()
    {
        processing = false;
    }

    /// <summary>
    /// The store takes the given product IDs as its products.
    /// </summary>
    public void ValidateProducts(string[] products)
    {
        Raise(onStartedProductsValidation, products);
        validated.Clear();
        validated.AddRange(products.Select(id => new Product { ProductId = id }));
        Raise(onProductsValidated, true);
    }

    public IEnumerable<IIAPProduct> GetValidatedProducts()
    {
        return validated.Cast<IIAPProduct>().ToList();
    }

    public int GetValidatedProductsCount()
    {
        return validated.Count;
    }

    public IIAPProduct GetValidatedProduct(string productId)
    {
        return validated.FirstOrDefault(p => p.ProductId == productId);
    }

    /// <summary>
    /// Google Play billing has no universal receipt (an App Store one).
    /// </summary>
    public void RefreshUniversalReceipt()
    {
        throw new NotSupportedException("Android billing has no universal receipt");
    }

    public void StartTransaction(string product, int quantity = 1, string userID = null)
    {
        mProcessing = true;
        Raise(onTransactionStarted, product);
        pending.Add(() =>
        {
            Action<string, string, int> failed = onTransactionFailed;
            if (failed != null)
            {
                failed(product, "The payment was not made", BillingResponseError);
            }
        });
        Deliver();
    }

    /// <summary>
    /// No purchase was ever completed, so none is restored.
    /// </summary>
    public void RestoreCompletedTransactions()
    {
        Raise(onStartedRestoring);
        Raise(onFinishedRestoring);
    }

    /// <summary>
    /// No purchase was ever completed, so no transaction waits to be finalized.
    /// </summary>
    public void FinalizeTransaction(string transactionID)
    {
        throw new ArgumentException("The store has no completed transaction " + transactionID, nameof(transactionID));
    }

    public bool IsEnabled()
    {
        return Instance == this;
    }

    /// <summary>
    /// The wallet's balance changed elsewhere: the store reports its purchases again.
    /// </summary>
    public void onGWalletBalanceChanged()
    {
        RestoreCompletedTransactions();
    }

    void Deliver()
    {
        while (processing && pending.Count > 0)
        {
            Action next = pending[0];
            pending.RemoveAt(0);
            next();
        }
    }

    static void Raise(Action handler)
    {
        if (handler != null)
        {
            handler();
        }
    }

    static void Raise<T>(Action<T> handler, T value)
    {
        if (handler != null)
        {
            handler(value);
        }
    }
}

/// <summary>
/// The game's way to the store that AIAP_Wrapper.Init made.
/// </summary>
public static class IAPManager
{
    static IIAP store;

    public static void Initialize()
    {
        store = AIAP_Wrapper.Instance;
    }

    /// <summary>
    /// Lets the store deliver its callbacks; called every frame while the main menu is up.
    /// </summary>
    public static void StartProcessing()
    {
        if (store != null)
        {
            store.StartProcessing();
        }
    }

    /// <summary>
    /// Buys a virtual-goods product that an in-game offer asked for.
    /// </summary>
    public static void StartVGPTransaction(string productId)
    {
        store.StartTransaction(productId);
    }
}
