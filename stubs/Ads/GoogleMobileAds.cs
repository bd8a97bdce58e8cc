// Stand-in for the Google Mobile Ads SDK: empty types, so the game's GoogleMobileAds interfaces compile. No ad is shown.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest { }
    public class AdFailedToLoadEventArgs : EventArgs { }
    public class CustomNativeEventArgs : EventArgs { }
}
