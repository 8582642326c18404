// Stand-in for Xamarin.Essentials, whose Preferences and AppInfo throw off a device: the package
// name is read from the app's manifest, and preferences are kept in memory for the run.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Xml.Linq;

namespace Xamarin.Essentials
{
    public static class AppInfo
    {
        public static string PackageName
        {
            get { return (string)XElement.Load(Path.Combine(AppContext.BaseDirectory, "Properties", "AndroidManifest.xml")).Attribute("package"); }
        }
    }

    public static class Preferences
    {
        static readonly ConcurrentDictionary<string, string> values = new ConcurrentDictionary<string, string>();

        public static string Get(string key, string defaultValue)
        {
            return values.TryGetValue(key, out string value) ? value : defaultValue;
        }

        public static void Set(string key, string value)
        {
            values[key] = value;
        }
    }
}
