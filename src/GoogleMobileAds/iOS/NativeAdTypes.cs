namespace GoogleMobileAds.iOS
{
    /// <summary>
    /// A structure representing all the native ad types
    /// </summary>
    public struct NativeAdTypes
    {
        /// <summary>
        /// One flag per native ad kind; any combination may be true.
        /// </summary>
        public bool CustomTemplateAd;

        public bool AppInstallAd;

        public bool ContentAd;
        
    }
}
