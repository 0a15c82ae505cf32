/*
 * Declares the contract for an in-app purchase service. A caller starts processing, validates a
 * list of product IDs, reads back the validated products, and then starts, restores or finalizes
 * transactions. The methods that begin this work return nothing, so their outcomes and failures
 * reach callers only through the events.
 */
using System;
using System.Collections.Generic;

namespace Zenmetor.IAP
{
    public interface IIAP
    {
        event Action<string, int, string, string> onTransactionCompleted;
        event Action<string, string, int> onTransactionFailed;
        event Action<string> onTransactionCancelled;
        event Action<string, int, string, string> onTransactionRestored;

        event Action<string> onTransactionStarted;
        event Action<string> onTransactionDeferred;

        event Action<bool> onProductsValidated;
        event Action<string, int> onProductsValidationFailed;
        event Action onFinishedRestoring;
        event Action<string, int> onFinishedRestoringWithError;

        event Action<string[]> onStartedProductsValidation;
        event Action onStartedRestoring;

        void StartProcessing();

        void StopProcessing();

        void ValidateProducts(string[] products);

        IEnumerable<IIAPProduct> GetValidatedProducts();

        int GetValidatedProductsCount();

        IIAPProduct GetValidatedProduct(string productId);

        void RefreshUniversalReceipt();

        /// <summary>
        /// When omitted, quantity is 1 and userID is null.
        /// </summary>
        void StartTransaction(string product, int quantity = 1, string userID = null);

        void RestoreCompletedTransactions();

        void FinalizeTransaction(string transactionID);

        bool IsEnabled();
    }
}
