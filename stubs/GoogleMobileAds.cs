// Stand-in for the Google Mobile Ads SDK's GoogleMobileAds.Api: an interstitial that loads at once with no
// network and, when shown, writes one line and is used up. Not Google's code.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;

        public InterstitialAd(string adUnitId) => this.adUnitId = adUnitId;

        public void LoadAd(AdRequest request) => loaded = true;

        public bool IsLoaded() => loaded;

        public void Destroy() => loaded = false;

        public void Show()
        {
            Console.WriteLine("[ad] interstitial shown (" + adUnitId + ")");
            loaded = false;
        }
    }
}
