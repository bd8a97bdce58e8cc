/*
 * Contract for a loaded custom native template ad: read text and image bytes by asset key, list
 * asset names, and report clicks and impressions.
 */
using GoogleMobileAds.Api;
using System.Collections.Generic;
namespace GoogleMobileAds.Common
{
    public interface ICustomNativeTemplateClient
    {
        string GetTemplateId();
        byte[] GetImageByteArray(string key);
        List<string> GetAvailableAssetNames();
        string GetText(string key);
        void PerformClick(string assetName);
        void RecordImpression();
    }
}
