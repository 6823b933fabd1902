// Plain stand-ins for two ad services, not the services. GoogleMobileAds.Api prints what its
// banner does and with which ad unit id. UnityEngine.Advertisements (Unity Ads) always has an ad
// ready and reports what the viewer did: Advertisement.viewerResult, Finished unless a host sets it.
using System;

namespace GoogleMobileAds.Api
{
    public class AdSize { public static readonly AdSize Banner = new AdSize(); }
    public enum AdPosition { Bottom }
    public class InterstitialAd { }

    public class AdRequest
    {
        public class Builder { public AdRequest Build() => new AdRequest(); }
    }

    public class BannerView
    {
        readonly string id;
        public BannerView(string adUnitId, AdSize adSize, AdPosition adPosition) { id = adUnitId; Say("made at " + adPosition); }
        public void LoadAd(AdRequest request) => Say("loaded");
        public void Show() => Say("shown");
        public void Hide() => Say("hidden");
        void Say(string what) => Console.WriteLine("[ads] banner " + id + " " + what);
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }
    public class ShowOptions { public Action<ShowResult> resultCallback; }

    public static class Advertisement
    {
        public static ShowResult viewerResult = ShowResult.Finished;
        public static bool IsReady(string placementId) => true;

        public static void Show(string placementId, ShowOptions options)
        {
            Console.WriteLine("[ads] showing " + placementId + ": " + viewerResult);
            options.resultCallback(viewerResult);
        }
    }
}
