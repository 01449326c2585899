namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the InAppPurchase class in DFP to customize what assets to display in number of
    /// in-app purchases per ad request.
    /// </summary>
    public interface ICustomInAppPurchase
    {
        /// <summary>
        /// Gets the productId.
        /// </summary>
        /// <returns>The productId for this in-app purchase.</returns>
        string ProductId { get; }

        /// <summary>
        /// Record the outcome of the attempt to complete the in-app purchase.
        /// </summary>
        /// <param name="resolution">Resolution type.</param>
        void RecordResolution(PurchaseResolutionType resolution);
    }
}
