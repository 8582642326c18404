// Stand-in for Facebook Audience Network, an ad service that is not rebuilt: a loaded ad reports
// to its listener a moment later, as the network would, and each ad shown is printed.
using System;
using System.Threading.Tasks;
using Android.Content;
using Android.Views;

namespace Xamarin.Facebook.Ads
{
    public static class AudienceNetworkAds
    {
        public static void Initialize(Context context) { }
    }

    public interface IAd { }

    public class AdError { }

    public class AdSize
    {
        public static readonly AdSize BannerHeight50 = new AdSize();
    }

    public class NativeBannerAd { }

    public interface IInterstitialAdListener
    {
        void OnAdClicked(IAd p0);
        void OnAdLoaded(IAd p0);
        void OnError(IAd p0, AdError p1);
        void OnInterstitialDismissed(IAd p0);
        void OnInterstitialDisplayed(IAd p0);
        void OnLoggingImpression(IAd p0);
    }

    public class AdView : View, IAd
    {
        readonly string placementId;

        public AdView(Context context, string placementId, AdSize adSize)
        {
            this.placementId = placementId;
        }

        public void LoadAd()
        {
            Console.WriteLine("banner " + placementId);
        }
    }

    public class InterstitialAd : IAd
    {
        readonly string placementId;
        IInterstitialAdListener listener;

        public InterstitialAd(Context context, string placementId)
        {
            this.placementId = placementId;
        }

        public void SetAdListener(IInterstitialAdListener listener)
        {
            this.listener = listener;
        }

        public void LoadAd()
        {
            // Loading always succeeds after 100 ms and never calls OnError, unlike the network,
            // which may fill no ad.
            Task.Delay(100).ContinueWith(t => listener?.OnAdLoaded(this));
        }

        public void Show()
        {
            Console.WriteLine("interstitial " + placementId);
        }
    }
}
