namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the outcome of an attempt to complete an in-app purchase.
    /// </summary>
    public enum PurchaseResolutionType
    {
        /// <summary>
        /// The purchase failed because of errors validating the purchase or talking to the store.
        /// </summary>
        Failure,

        /// <summary>
        /// The user successfully completed the in-app purchase.
        /// </summary>
        Success,

        /// <summary>
        /// The user cancelled the in-app purchase attempt.
        /// </summary>
        Cancelled,

        /// <summary>
        /// The product associated with this to-be InAppPurchase is invalid.
        /// </summary>
        InvalidProduct
    }
}
