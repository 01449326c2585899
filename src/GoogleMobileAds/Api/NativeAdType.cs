namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the native ad format type. This is used with <see cref="AdLoader"/> to
    /// request a native ad of a certain type.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// A native ad that's not rendered by the Google Mobile Ads SDK but by a custom ad provider.
        /// </summary>
        CustomTemplate
    }
}
