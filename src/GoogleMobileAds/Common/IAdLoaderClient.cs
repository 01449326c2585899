/*
 * Declares an ad loader client: LoadAd takes a request, and events report a failure or a loaded
 * custom native template ad.
 */
namespace GoogleMobileAds.Common
{
    internal interface IAdLoaderClient
    {
        event System.EventHandler<GoogleMobileAds.Api.AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event System.EventHandler<GoogleMobileAds.Api.CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        void LoadAd(GoogleMobileAds.Api.AdRequest request);
    }
}
