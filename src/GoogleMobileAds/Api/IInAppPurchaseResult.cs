namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents a completed in-app purchase and exposes the ability to consume (Android Only)
    /// a purchased product.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// Gets the productId.
        /// </summary>
        /// <returns>The productId for this in-app purchase.</returns>
        string ProductId { get; }

        /// <summary>
        /// Calls the underlying API to finish a purchase. On the Store, this equates to calling
        /// FinishTransasction (for iOS) or calling ConsumeProduct(for Android).
        /// </summary>
        void FinishPurchase();
    }
}
