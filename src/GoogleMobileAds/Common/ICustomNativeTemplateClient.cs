using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Platform side of a custom template ad. Assets are addressed by key, and the valid keys are
    /// the ones GetAvailableAssetNames returns. Clicks and impressions are passed to the native
    /// SDK, not handled here.
    /// </summary>
    internal interface ICustomNativeTemplateClient
    {
        /// <summary>
        /// Gets the template id for this custom native template ad.
        /// </summary>
        string GetTemplateId();

        /// <summary>
        /// Gets the ByteArray for an NativeImage asset.
        /// </summary>
        /// <returns>The image asset as a byte array.</returns>
        /// <param name="key">Key for an NativeImage asset</param>
        byte[] GetImageByteArray(string key);

        /// <summary>
        /// Gets the available asset names for this template.
        /// </summary>
        /// <returns>The list of available asset names.</returns>
        List<String> GetAvailableAssetNames();

        /// <summary>
        /// Gets the text for the specified asset name.
        /// </summary>
        /// <returns>Text for the given asset name.</returns>
        /// <param name="key">Key for the desired asset.</param>
        string GetText(string key);

        /// <summary>
        /// Calls the Native SDK to perform a click on a given asset.
        /// </summary>
        /// <param name="assetName">Asset name.</param>
        void PerformClick(string assetName);

        /// <summary>
        /// Calls the Native SDK to record an impression with the Google Mobile Ads SDK.
        /// </summary>
        void RecordImpression();
    }
}
