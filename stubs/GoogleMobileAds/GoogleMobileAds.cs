// Stand-in for the AdMob SDK (an ad service, GoogleMobileAds): only the types that src/GoogleMobileAds
// lacks. InterstitialAd loads at once (OnAdLoaded), IsLoaded, Show raises OnAdOpening then
// OnAdClosed, Destroy releases it; AdRequest.Builder keeps its extras. IMobileAdsClient and
// CustomNativeTemplateAd are the types the game's scripts name.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace GoogleMobileAds.Common
{
    public interface IMobileAdsClient
    {
        void Initialize(string appId);
    }
}

namespace GoogleMobileAds.Api
{
    public class CustomNativeTemplateAd { }

    public class AdRequest
    {
        public Dictionary<string, string> Extras { get; } = new Dictionary<string, string>();

        public class Builder
        {
            readonly AdRequest request = new AdRequest();
            public Builder AddExtra(string key, string value) { request.Extras[key] = value; return this; }
            public AdRequest Build() => request;
        }
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;
        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed;

        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request)
        {
            Engine.Print("AdMob: request " + adUnitId + string.Concat(request.Extras.Select(e => " " + e.Key + "=" + e.Value)));
            loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Engine.Print("AdMob: showing interstitial " + adUnitId);
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        public void Destroy()
        {
            loaded = false;
            OnAdLoaded = OnAdOpening = OnAdClosed = null;
        }
    }
}
