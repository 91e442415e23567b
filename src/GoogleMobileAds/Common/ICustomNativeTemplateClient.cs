using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    // Defines interface for custom native template client.
    internal interface ICustomNativeTemplateClient
    {
        // Gets the template id of loaded ad.
        string GetTemplateId();

        // Gets an image as byte array for the specified key;
        byte[] GetImageByteArray(string key);

        // Gets a list of all assert name available.
        List<string> GetAvailableAssetNames();

        // Gets the text for the specified key.
        string GetText(string key);

        // Performs the click event defined by the asset name.
        void PerformClick(string assetName);

        // Records an impression.
        void RecordImpression();
    }
}
