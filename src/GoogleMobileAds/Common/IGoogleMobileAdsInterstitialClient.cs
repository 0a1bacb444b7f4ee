namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    /// <summary>
    /// Defines a client interface for interstitial ads.
    /// </summary>
    internal interface IGoogleMobileAdsInterstitialClient
    {
        // Creates a new interstitial ad instance.
        void CreateInterstitialAd(string adUnitId);

        // Loads an ad.
        void LoadAd(AdRequest request);

        // Determines whether the interstitial has loaded.
        bool IsLoaded();

        // Shows the interstitial ad on the screen.
        void ShowInterstitial();

        // Destroys the interstitial ad instance.
        void DestroyInterstitial();
    }
}
