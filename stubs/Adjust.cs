// Stand-in for the Adjust SDK, an attribution service that is not rebuilt: it keeps its token, log
// level, deeplink listener and session parameters and prints each session it starts.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;

namespace Com.Adjust.Sdk
{
    public enum LogLevel
    {
        Info,
        Verbose
    }

    public interface IOnAttributionChangedListener
    {
        void OnAttributionChanged(AdjustAttribution attribution);
    }

    public interface IOnSessionTrackingFailedListener
    {
        void OnFinishedSessionTrackingFailed(AdjustSessionFailure sessionFailure);
    }

    public interface IOnSessionTrackingSucceededListener
    {
        void OnFinishedSessionTrackingSucceeded(AdjustSessionSuccess sessionSuccess);
    }

    public interface IOnEventTrackingFailedListener
    {
        void OnFinishedEventTrackingFailed(AdjustEventFailure eventFailure);
    }

    public interface IOnEventTrackingSucceededListener
    {
        void OnFinishedEventTrackingSucceeded(AdjustEventSuccess eventSuccess);
    }

    public interface IOnDeeplinkResponseListener
    {
        bool LaunchReceivedDeeplink(Android.Net.Uri deeplink);
    }

    public class AdjustAttribution { }

    public class AdjustSessionFailure { }

    public class AdjustSessionSuccess { }

    public class AdjustEventFailure { }

    public class AdjustEventSuccess { }

    public class AdjustConfig
    {
        public const string EnvironmentProduction = "production";

        public AdjustConfig(Context context, string appToken, string environment)
        {
            AppToken = appToken;
        }

        public string AppToken { get; }
        public LogLevel LogLevel { get; private set; }
        public IOnDeeplinkResponseListener DeeplinkResponseListener { get; private set; }

        public void SetLogLevel(LogLevel logLevel)
        {
            LogLevel = logLevel;
        }

        /// <summary>
        /// This stub ignores the argument; the Adjust SDK keeps it to decide whether to send while
        /// the app is in the background.
        /// </summary>
        public void SetSendInBackground(bool sendInBackground) { }

        public void SetOnDeeplinkResponseListener(IOnDeeplinkResponseListener listener)
        {
            DeeplinkResponseListener = listener;
        }
    }

    public static class Adjust
    {
        static readonly Dictionary<string, string> sessionParameters = new Dictionary<string, string>();
        static bool inSession;

        public static AdjustConfig Config { get; private set; }
        public static string Adid { get; private set; }

        public static void AddSessionCallbackParameter(string key, string value)
        {
            sessionParameters[key] = value;
        }

        public static void OnCreate(AdjustConfig config)
        {
            Config = config;
            Adid = Guid.NewGuid().ToString("N");
        }

        // Starts a session unless one is open; printed at verbose level.
        public static void OnResume()
        {
            if (inSession)
            {
                return;
            }
            inSession = true;
            if (Config.LogLevel == LogLevel.Verbose)
            {
                Console.WriteLine("Adjust session " + Config.AppToken + string.Concat(sessionParameters.Select(p => " " + p.Key + "=" + p.Value)));
            }
        }

        public static void OnPause()
        {
            inSession = false;
        }
    }
}
