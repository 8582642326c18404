using System;

using Android.App;
using Android.Runtime;
using Android.Content;
using Com.Adjust.Sdk;
using Xamarin.Essentials;
using System.Net;

namespace ludomania
{
    /// <summary>
    /// Process-wide Application. Adjust is configured here once, before any activity starts.
    /// </summary>
    [Application(AllowBackup = true)]
    public class ludoappactiv : Application, IOnAttributionChangedListener, IOnSessionTrackingFailedListener, IOnSessionTrackingSucceededListener, IOnEventTrackingFailedListener, IOnEventTrackingSucceededListener, IOnDeeplinkResponseListener
    {

        public ludoappactiv(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override void OnCreate()
        {
            base.OnCreate();

            var androidId = Android.Provider.Settings.Secure.GetString(ContentResolver, Android.Provider.Settings.Secure.AndroidId);
            // Every session sent to Adjust carries the Android id under this key.
            Adjust.AddSessionCallbackParameter("App_To_Adjust_DeviceId", androidId);

            // Send Adjust
            AdjustConfig config = new AdjustConfig(this, "YOUR_ADJUST_APP_TOKEN", AdjustConfig.EnvironmentProduction);
            // Verbose logging is enabled even though the environment is production.
            config.SetLogLevel(LogLevel.Verbose);
            // Enable or Disable Send in background active or not 
            config.SetSendInBackground(true);

            // Get Adjust Deeplink
            config.SetOnDeeplinkResponseListener(this);
            
            Adjust.OnCreate(config);

            // Adjust needs OnResume and OnPause from each activity to track sessions; these
            // callbacks cover every activity in the app.
            RegisterActivityLifecycleCallbacks(new ActivityLifecycleCallbacks());
        }

        class ActivityLifecycleCallbacks : Java.Lang.Object, IActivityLifecycleCallbacks
        {
            public void OnActivityPaused(Activity activity)
            {
                Adjust.OnPause();
            }

            public void OnActivityResumed(Activity activity)
            {
                Adjust.OnResume();
            }

            // do nothing
            public void OnActivityCreated(Activity activity, Android.OS.Bundle savedInstanceState) { }
            public void OnActivityDestroyed(Activity activity) { }
            public void OnActivitySaveInstanceState(Activity activity, Android.OS.Bundle outState) { }
            public void OnActivityStarted(Activity activity) { }
            public void OnActivityStopped(Activity activity) { }
        }

        public void OnAttributionChanged(AdjustAttribution attribution)
        {

        }

        public void OnFinishedSessionTrackingFailed(AdjustSessionFailure sessionFailure)
        {

        }

        public void OnFinishedSessionTrackingSucceeded(AdjustSessionSuccess sessionSuccess)
        {

        }

        public void OnFinishedEventTrackingFailed(AdjustEventFailure eventFailure)
        {

        }

        public void OnFinishedEventTrackingSucceeded(AdjustEventSuccess eventSuccess)
        {

        }

        /// <summary>
        /// The deeplink is stored url-encoded under "dlink", replacing any earlier value. For
        /// example, "a b/c" becomes "a+b%2Fc". Returning false tells Adjust not to open the link
        /// itself.
        /// </summary>
        public bool LaunchReceivedDeeplink(Android.Net.Uri deeplink)
        {
            Preferences.Set("dlink", WebUtility.UrlEncode(deeplink.ToString()));

            return false;
        }
    }
}
