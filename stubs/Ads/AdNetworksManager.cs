// Stand-in for the all-in-one ad networks plug-in: no ad is shown; it says so in the log and reports the ad closed.
using System;
using UnityEngine;

namespace Oblius.Assets.AllInOneAdnetworks
{
    public class AdNetworksManager
    {
        public static AdNetworksManager instance = new AdNetworksManager();

        public void ShowInterstitial(Action onClosed)
        {
            Debug.Log("ad: interstitial");
            if (onClosed != null)
                onClosed();
        }
    }
}
