using UnityEngine.Purchasing;

public partial class IAPManager
{
    // Starts buying the product with the general id productId. Expect a response through
    // ProcessPurchase or OnPurchaseFailed; if purchasing is not set up or the store cannot sell
    // the product, the purchase fails at once.
    void BuyProductID(string productId)
    {
        Product product = IsInitialized() ? m_StoreController.products.WithID(productId) : null;
        if (product != null && product.availableToPurchase)
        {
            Spinner.ShowSpinner();
            m_StoreController.InitiatePurchase(product);
        }
        else
        {
            OnPurchaseFailed(product, IsInitialized() ? PurchaseFailureReason.ProductUnavailable : PurchaseFailureReason.PurchasingUnavailable);
        }
    }
}
