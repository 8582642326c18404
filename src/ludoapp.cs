using Android.App;
using Android.Webkit;
using Android.OS;
using System;
using Android.Widget;
using Android.Runtime;
using Android.Graphics;
using Android;
using Android.Content.PM;
using Android.Content;
using mypclXam;
using Xamarin.Facebook.Ads;
using Xamarin.Essentials;
using Android.Views;
using Com.Adjust.Sdk;

namespace ludomania
{
    [Activity(Label = "ludoapp")]
    public class ludoapp : Activity
    {
        private string ban = "YOUR_BANNER_PLACEMENT_ID";
        private string inte = "YOUR_INTERSTITIAL_PLACEMENT_ID";

        Dialog popupDialog;
        ProgressDialog Progressbar;
        WebView mywebview;
        InterstitialAd mInterstitialAd;
        AdView adView;
        NativeBannerAd nativeBannerAd;

        MyClass sclass = new MyClass();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.ludo);

            // Audience Network is initialised before the banner AdView is created and loaded
            // below.
            AudienceNetworkAds.Initialize(this);

            // The banner uses the placement id in ban at a fixed 50 dp height.
            adView = new AdView(this, ban, AdSize.BannerHeight50);

            LinearLayout adContainer = FindViewById<LinearLayout>(Resource.Id.banner_container);

            adContainer.AddView(adView);

            adView.LoadAd();


            mywebview = FindViewById<WebView>(Resource.Id.webview);
            mywebview.Settings.JavaScriptEnabled = true;
            // With a WebViewClient set, links on the page open inside this web view rather than in
            // an external browser.
            mywebview.SetWebViewClient(new CustomWebClient(this));

            mywebview.LoadUrl("https://games-cdn.example/content/games.html");

            loadads();

        }

        /// <summary>
        /// Interstitial listener. Only OnAdLoaded acts, showing the ad as soon as it arrives;
        /// errors, clicks and dismissal are ignored.
        /// </summary>
        public class AdListener : Activity, IInterstitialAdListener
        {
            readonly ludoapp mainactivity;

            public AdListener(ludoapp mainactivity)
            {
                this.mainactivity = mainactivity;
            }

            public void OnAdClicked(IAd p0)
            {

            }

            public void OnAdLoaded(IAd p0)
            {
                // Relies on loadads having already assigned mInterstitialAd before this callback
                // fires.
                mainactivity.mInterstitialAd.Show();
            }

            public void OnError(IAd p0, AdError p1)
            {

            }

            public void OnInterstitialDismissed(IAd p0)
            {

            }

            public void OnInterstitialDisplayed(IAd p0)
            {

            }

            public void OnLoggingImpression(IAd p0)
            {

            }
        }



        public void showdialog()
        {
            Progressbar = new ProgressDialog(this);
            Progressbar.SetCancelable(false);
            Progressbar.SetMessage("Loading");
            Progressbar.SetProgressStyle(ProgressDialogStyle.Spinner);
            Progressbar.Progress = 0;
            Progressbar.Max = 100;
            Progressbar.Show();
        }


        public class CustomWebClient : WebViewClient
        {
            readonly ludoapp mainactivity;
            public CustomWebClient(ludoapp mainactivity)
            {
                this.mainactivity = mainactivity;
            }

            public override void OnPageFinished(WebView view, string url)
            {
                base.OnPageFinished(view, url);
            }

        }

        public override void OnBackPressed()
        {
            try
            {
                // Back always steps back in the web view history and never finishes the activity;
                // any exception is swallowed.
                mywebview.GoBack();

            }
            catch
            {

            }
        }

        public void loadads()
        {
            // The interstitial is created and loaded 5000 ms after this call. The Handler posts to
            // the looper of the calling thread, which is the UI thread when called from OnCreate.
            new Handler().PostDelayed(() =>
            {
                mInterstitialAd = new InterstitialAd(this, inte);
                mInterstitialAd.LoadAd();
                mInterstitialAd.SetAdListener(new AdListener(this));
            }, 5000);

        }
    }
}
