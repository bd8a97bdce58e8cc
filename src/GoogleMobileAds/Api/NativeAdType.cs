namespace GoogleMobileAds.Api
{
    /// <summary>
    /// An enum representing the different  
    /// types of native ad assets that could be loaded
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// As the sole member, CustomTemplate is also the default value 0.
        /// </summary>
        CustomTemplate
    }
}
