using UnityEngine.Purchasing;

/// <summary>
/// Interface triggered by the IAP manager
/// </summary>
public interface IPurchaseDelegate
{
    /// <summary>
    /// Triggered upon successful initialization
    /// </summary>
    void OnInitializeSuccess();

    /// <summary>
    /// Triggered upon failed initialization
    /// </summary>
    /// <param name="reason">failure reason</param>
    void OnInitializeFailure(InitializationFailureReason reason);

    /// <summary>
    /// Triggered upon successful purchase, the purchase is valid and can be granted
    /// </summary>
    /// <param name="productId">a unique string identifier for the consumable game item</param>
    void OnPurchaseComplete(string productId);

    /// <summary>
    /// Triggered upon failed purchase
    /// </summary>
    /// <param name="productId">a unique string identifier for the consumable game item</param>
    /// <param name="reason">failure reason</param>
    void OnPurchaseFailure(string productId, PurchaseFailureReason reason);
}
