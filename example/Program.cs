using System;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Runtime;
using Com.Adjust.Sdk;
using ludomania;
using mypclXam;
using stubs;
using Xamarin.Essentials;

namespace example
{
    // The host's part: starts the app, then takes back, deeplink URI and quit.
    public class Program
    {
        public static void Start(string answer)
        {
            // MyClass.server is set before the app starts, because the first screen sends its
            // check to this server.
            MyClass.server = CheckServer.Start(answer);

            var app = new ludoappactiv(IntPtr.Zero, JniHandleOwnership.DoNotTransfer);
            app.OnCreate();

            // The first screen is the activity marked MainLauncher; First throws if no type
            // carries that mark.
            Type launcher = typeof(ludoappactiv).Assembly.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            app.StartActivity(new Intent(app, launcher));
        }

        public static void Main(string[] args)
        {
            Start(args.Length > 0 ? args[0] : "");

            string line;
            // The loop ends at "quit" or at the end of input.
            while ((line = Console.ReadLine()) != null && line != "quit")
            {
                if (line == "back")
                {
                    Activity.Current.OnBackPressed();
                }
                else if (line.StartsWith("deeplink "))
                {
                    // The URI goes straight to the listener the app gave Adjust, then the value it
                    // stored under "dlink" is printed.
                    Adjust.Config.DeeplinkResponseListener.LaunchReceivedDeeplink(Android.Net.Uri.Parse(line.Substring("deeplink ".Length)));
                    Console.WriteLine("dlink " + Preferences.Get("dlink", ""));
                }
            }
        }
    }
}
