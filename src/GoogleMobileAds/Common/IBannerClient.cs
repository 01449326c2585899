using System;
using UnityEngine;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    using Native = System.IntPtr;

    /// <summary>
    /// Platform banner backend. A failed load arrives through OnAdFailedToLoad with its own event
    /// args instead of OnAdLoaded. The other events report user interaction.
    /// </summary>
    internal interface IBannerClient
    {
        event EventHandler<EventArgs> OnAdLoaded;

        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<EventArgs> OnAdOpening;

        event EventHandler<EventArgs> OnAdClosed;

        event EventHandler<EventArgs> OnAdLeavingApplication;

        /// <summary>
        /// Client API to create banner ad.
        /// </summary>
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        /// <summary>
        /// Client API to load a new ad.
        /// </summary>
        void LoadAd(AdRequest request);

        /// <summary>
        /// Client API to show an add.
        /// </summary>
        void ShowBannerView();

        /// <summary>
        /// Client API to hide an ad.
        /// </summary>
        void HideBannerView();

        /// <summary>
        /// CLient API to destroy ad.
        /// </summary>
        void DestroyBannerView();
    }
}
