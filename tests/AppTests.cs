using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Android.App;
using Android.Webkit;
using Android.Widget;
using Com.Adjust.Sdk;
using ludomania;
using mypclXam;
using stubs;
using Xamarin.Essentials;
using Xamarin.Facebook.Ads;
using Xunit;
using static Android.Provider.Settings.Secure;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace tests
{
    // Each test starts the app as the example does; the stand-ins print what a user would see.
    public class AppTests
    {
        const string game = "https://games-cdn.example/content/games.html";
        readonly StringWriter output = new StringWriter();

        public AppTests()
        {
            Console.SetOut(TextWriter.Synchronized(output));
        }

        string Printed
        {
            // The synchronized writer locks on itself, so a read here never meets a write from
            // another thread halfway.
            get { lock (Console.Out) { return output.ToString(); } }
        }

        static async Task WaitFor(Func<bool> done)
        {
            for (int i = 0; i < 100 && !done(); i++)
            {
                await Task.Delay(100);
            }
            // Polls at most 100 times, 100 ms apart, so about 10 seconds pass before the assertion
            // fails.
            Assert.True(done());
        }

        [Fact]
        public void AppStartTracksSessionsAndStoresDeeplinks()
        {
            example.Program.Start("");
            ((activityludo)Activity.Current).gotoplay();
            // Two sessions are expected: the first screen and the screen gotoplay opens each
            // resume after a pause.
            Assert.Equal(2, Printed.Split('\n').Count(l => l.Trim() == "Adjust session YOUR_ADJUST_APP_TOKEN App_To_Adjust_DeviceId=" + GetString(null, AndroidId)));

            IOnDeeplinkResponseListener app = Adjust.Config.DeeplinkResponseListener;
            // The stored deeplink is form-encoded, so a space becomes "+" and "/" becomes "%2F";
            // the listener returns false.
            Assert.False(app.LaunchReceivedDeeplink(Android.Net.Uri.Parse("a b/c")));
            Assert.Equal("a+b%2Fc", Preferences.Get("dlink", ""));
            app.LaunchReceivedDeeplink(Android.Net.Uri.Parse("https://x.example/?q=1&r=2"));
            Assert.Equal("https%3A%2F%2Fx.example%2F%3Fq%3D1%26r%3D2", Preferences.Get("dlink", ""));
        }

        /// <summary>
        /// An answer equal to the game page or ending in .html opens ludoapp; any other page loads
        /// in the check screen; an empty answer loads nothing.
        /// </summary>
        [Theory]
        [InlineData(game, null, typeof(ludoapp))]
        [InlineData("https://offer.example/page", "https://offer.example/page", typeof(activityludo))]
        [InlineData("https://offer.example/m.html", "https://offer.example/m.html", typeof(ludoapp))]
        [InlineData("", null, typeof(activityludo))]
        public async Task CheckAnswerSendsDeviceOn(string answer, string loaded, Type screen)
        {
            example.Program.Start(answer);
            var check = (activityludo)Activity.Current;
            WebView webview = check.FindViewById<WebView>(Resource.Id.webviewclt);
            await WaitFor(() => Printed.Contains("check /games?pkg=com.ludomania.app&devid=" + GetString(null, AndroidId) + "&isad=0"));
            await WaitFor(() => Activity.Current.GetType() == screen && webview.Url == loaded);
            await Task.Delay(200);
            // A back press on the check screen must keep the screen and its page, and the spinner
            // must already be dismissed.
            check.OnBackPressed();

            Assert.Equal(screen, Activity.Current.GetType());
            Assert.Equal(loaded, webview.Url);
            // Progressbar is private, so it is read through reflection.
            var spinner = (ProgressDialog)typeof(activityludo).GetField("Progressbar", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(check);
            Assert.False(spinner.IsShowing);
        }

        [Fact]
        public void AdjustAdidIsStoredOnce()
        {
            // The stored id is cleared so that the first start stores its Adid; the second start
            // gets a new Adid, but the stored one stays.
            Preferences.Set("adjid", "");
            example.Program.Start("");
            string first = Adjust.Adid;
            example.Program.Start("");
            Assert.NotEqual(first, Adjust.Adid);
            Assert.Equal(first, Preferences.Get("adjid", ""));
        }

        [Fact]
        public async Task CheckandgoEncodesQueryTrimsAnswerAndGivesEmptyWithoutServer()
        {
            // Spaces and a newline around the answer test that checkandgo trims it.
            string address = CheckServer.Start(" https://offer.example/page \n");
            Assert.Equal("https://offer.example/page", await new MyClass().checkandgo(true, address + "/check", "p", "x&y", "", ""));
            Assert.Equal("x&y", CheckServer.Query["devid"]);
            Assert.Equal("1", CheckServer.Query["isad"]);

            // Nothing is expected to listen on port 1, so the request fails and checkandgo gives
            // an empty string.
            MyClass.server = "http://127.0.0.1:1";
            Assert.Equal("", await new MyClass().checkandgo(false, "", "p", "d", "games-cdn", "/games"));
        }

        [Fact]
        public async Task GameScreenShowsBannerGameAndInterstitial()
        {
            example.Program.Start(game);
            await WaitFor(() => Activity.Current is ludoapp);
            Activity screen = Activity.Current;
            Assert.IsType<AdView>(screen.FindViewById<LinearLayout>(Resource.Id.banner_container).Children.Single());
            WebView webview = screen.FindViewById<WebView>(Resource.Id.webview);
            Assert.True(webview.Settings.JavaScriptEnabled);

            // On the game screen, back keeps the screen and its page, and the interstitial is
            // shown later.
            screen.OnBackPressed();
            Assert.Same(screen, Activity.Current);
            Assert.Equal(game, webview.Url);
            await WaitFor(() => Printed.Contains("interstitial YOUR_INTERSTITIAL_PLACEMENT_ID"));
        }

        [Fact]
        public void AdapterFillsRowsWithTextsAndImages()
        {
            example.Program.Start("");
            string png = Path.GetTempFileName(), text = Path.GetTempFileName();
            // These bytes begin with the stub's PNG signature, so they decode; the text file does
            // not.
            File.WriteAllBytes(png, new byte[] { 0x89, 0x50, 0x4E, 0x47, 13, 10, 26, 10 });
            File.WriteAllText(text, "no image");
            var adapter = new DataAdapter(Activity.Current, new List<Data>
            {
                new Data { Heading = "h1", SubHeading = "s1", ImageURI = new Uri(png).AbsoluteUri },
                new Data { Heading = "h2", SubHeading = "s2", ImageURI = "null" },
                new Data { ImageURI = new Uri(text).AbsoluteUri },
                new Data(),
                new Data { ImageURI = new Uri(text + ".gone").AbsoluteUri }
            });

            Android.Views.View row = adapter.GetView(0, null, null);
            Assert.Equal("s1", row.FindViewById<TextView>(Resource.Id.SubHeading).Text);
            Assert.NotNull(row.FindViewById<ImageView>(Resource.Id.Image).Bitmap);
            // A reused row comes back as the same view, and the previous row's bitmap must be
            // cleared.
            Assert.Same(row, adapter.GetView(1, row, null));
            Assert.Equal("h2", row.FindViewById<TextView>(Resource.Id.Heading).Text);
            Assert.Null(row.FindViewById<ImageView>(Resource.Id.Image).Bitmap);
            Assert.Null(adapter.GetView(2, null, null).FindViewById<ImageView>(Resource.Id.Image).Bitmap);
            Assert.Null(adapter.GetView(3, null, null).FindViewById<ImageView>(Resource.Id.Image).Bitmap);
            Assert.Null(adapter.GetView(4, null, null).FindViewById<ImageView>(Resource.Id.Image).Bitmap);
        }
    }
}
