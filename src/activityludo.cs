using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Webkit;
using Android.OS;
using System.Threading.Tasks;
using Android.Content.PM;
using Android.Content.Res;
using mypclXam;
using Java.Nio.Charset;
using Android.Provider;
using Xamarin.Essentials;
using Com.Adjust.Sdk;
using System;
using Xamarin.Facebook.Ads;

namespace ludomania
{
    [Activity(Label = "activityludo", MainLauncher = true)]
    public class activityludo : Activity
    {

        ProgressDialog Progressbar;
        bool isad;

        private string pkgn = AppInfo.PackageName;

        WebView mywebview;

        public static string path = "games-cdn";
        public static string vertical = "/games";

        private string mydevid = "";
        string endp = "";

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activityludo);

            AudienceNetworkAds.Initialize(this);

            // OnCreate returns without waiting for the remote check; the rest of gotortAsync runs
            // later.
            gotortAsync();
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

        bool flag = true;

        MyClass sclass = new MyClass();

        public class CustomWebClient : WebViewClient
        {
            readonly activityludo mainactivity;
            public CustomWebClient(activityludo mainactivity)
            {
                this.mainactivity = mainactivity;
            }

            public override void OnPageFinished(WebView view, string url)
            {
                base.OnPageFinished(view, url);

                try
                {
                    mainactivity.Progressbar.Dismiss();
                }
                catch
                {

                }

                // With the default vertical this matches any url containing "content/games", or
                // any url containing "/m.html".
                if (url.Contains("content" + vertical) || url.Contains("/m.html"))
                {
                    // Only the first matching page that finishes loading starts ludoapp.
                    if (mainactivity.flag)
                    {
                        mainactivity.flag = false;
                        mainactivity.gotoplay();
                    }
                }
            }

        }
        public class JavascriptResult : Java.Lang.Object, IValueCallback
        {
            public string Result;

            public void OnReceiveValue(Java.Lang.Object value)
            {
                Result = value.ToString();
            }
        }
        public void loadurl(string myurl)
        {
            mywebview = FindViewById<WebView>(Resource.Id.webviewclt);
            mywebview.Settings.JavaScriptEnabled = true;
            mywebview.SetWebViewClient(new CustomWebClient(this));
            mywebview.LoadUrl(myurl);
        }
        public override void OnBackPressed()
        {
            // mywebview stays null until loadurl runs, so Back does nothing before then and never
            // finishes the activity.
            if (mywebview != null)
            {
                mywebview.GoBack();
            }
        }
        public void gotoplay()
        {
            StartActivity(new Intent(this, typeof(ludoapp)));
        }
        public async Task gotortAsync()
        {
            // The Android id is what gets sent to checkandgo as the device id.
            mydevid = Android.Provider.Settings.Secure.GetString(ContentResolver, Android.Provider.Settings.Secure.AndroidId);

            try
            {
                // The Adjust ADID is stored only once; an empty stored value means none has been
                // saved. Any exception from Adjust is swallowed.
                if (Preferences.Get("adjid", "") == "")
                {
                    Preferences.Set("adjid", Com.Adjust.Sdk.Adjust.Adid);
                }
            }
            catch
            {

            }

            await Task.Delay(2000);
            showdialog();

            // isad is still false and endp is still empty at this point.
            string result = await sclass.checkandgo(isad, endp, pkgn, mydevid, path, vertical);

            // An empty result leaves this screen as it is, with the spinner dismissed.
            if (result != "")
            {
                // With the default vertical, a result containing "/games.html" opens ludoapp
                // directly; any other non-empty result is loaded here as a url.
                if (result.Contains(vertical + ".html"))
                {
                    Progressbar.Dismiss();
                    gotoplay();
                }
                else
                {
                    loadurl(result);
                }
            }
            else
            {
                Progressbar.Dismiss();
            }
        }

    }
}
