// Stand-in for the Android host (Mono.Android): just the members the app calls, so that its code
// runs off a device. It starts activities and tells the lifecycle callbacks, loads the app's
// layouts into plain views, and prints each visible event; it renders and fetches nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Java.Lang
{
    public class Object { }
}

namespace Java.Nio.Charset
{
    internal class Charset { }
}

namespace Android.Content.PM
{
    internal class PackageManager { }
}

namespace Android.Content.Res
{
    internal class Resources { }
}

namespace Android.Runtime
{
    public enum JniHandleOwnership
    {
        DoNotTransfer
    }
}

namespace Android.OS
{
    public class Bundle { }

    public class Handler
    {
        public void PostDelayed(Action action, long delayMillis)
        {
            // The action runs on a thread-pool thread, unlike Android, which runs it on the
            // handler's looper thread.
            Task.Delay(TimeSpan.FromMilliseconds(delayMillis)).ContinueWith(t => action());
        }
    }
}

namespace Android.Net
{
    public class Uri
    {
        string text;

        public static Uri Parse(string uriString)
        {
            return new Uri { text = uriString };
        }

        public override string ToString()
        {
            return text;
        }
    }
}

namespace Android.Provider
{
    public class Settings
    {
        public class Secure
        {
            public const string AndroidId = "android_id";

            static readonly string androidId = ((ulong)Random.Shared.NextInt64()).ToString("x16");

            public static string GetString(ContentResolver resolver, string name)
            {
                // A random id for each process, unlike Android, which reads the device's stored
                // value; any other name gives null.
                return name == AndroidId ? androidId : null;
            }
        }
    }
}

namespace Android.Content
{
    public class ContentResolver { }

    public class Intent
    {
        internal readonly Type type;

        public Intent(Context packageContext, Type type)
        {
            this.type = type;
        }
    }

    public class Context : Java.Lang.Object
    {
        static readonly ContentResolver contentResolver = new ContentResolver();

        public ContentResolver ContentResolver
        {
            get { return contentResolver; }
        }

        // Pauses the current activity, then creates and resumes the new one, as Android does.
        public void StartActivity(Intent intent)
        {
            // Unlike Android, which returns at once and creates the activity later, this stub
            // creates and resumes the activity before returning.
            var activity = (Activity)Activator.CreateInstance(intent.type);
            var callbacks = Application.current.callbacks;
            if (Activity.Current != null)
            {
                callbacks.ForEach(c => c.OnActivityPaused(Activity.Current));
            }
            Activity.Current = activity;
            Console.WriteLine("activity " + intent.type.Name);
            activity.OnCreate(null);
            callbacks.ForEach(c => c.OnActivityResumed(activity));
        }
    }
}

namespace Android.App
{
    public class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
    }

    public class ApplicationAttribute : Attribute
    {
        public bool AllowBackup { get; set; }
    }

    public class Application : Context
    {
        internal static Application current;
        internal readonly List<IActivityLifecycleCallbacks> callbacks = new List<IActivityLifecycleCallbacks>();

        public Application(IntPtr javaReference, JniHandleOwnership transfer)
        {
            current = this;
        }

        public virtual void OnCreate() { }

        public void RegisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback)
        {
            callbacks.Add(callback);
        }

        public interface IActivityLifecycleCallbacks
        {
            void OnActivityPaused(Activity activity);
            void OnActivityResumed(Activity activity);
        }
    }

    public class Activity : Context
    {
        View content;

        // The activity in front, for the host's part.
        public static Activity Current { get; internal set; }

        public LayoutInflater LayoutInflater
        {
            get { return new LayoutInflater(GetType()); }
        }

        protected internal virtual void OnCreate(Bundle savedInstanceState) { }

        /// <summary>
        /// Empty here, unlike Android, whose default finishes the activity.
        /// </summary>
        public virtual void OnBackPressed() { }

        public void SetContentView(int layoutResID)
        {
            content = LayoutInflater.Inflate(layoutResID, null);
        }

        public View FindViewById(int id)
        {
            return content?.FindViewById(id);
        }

        public T FindViewById<T>(int id) where T : View
        {
            return (T)FindViewById(id);
        }
    }

    public class Dialog
    {
        public bool IsShowing { get; private set; }

        public void SetCancelable(bool flag) { }

        public virtual void Show()
        {
            IsShowing = true;
        }

        public void Dismiss()
        {
            IsShowing = false;
        }
    }

    public enum ProgressDialogStyle
    {
        Spinner
    }

    public class ProgressDialog : Dialog
    {
        string message;

        public ProgressDialog(Context context) { }

        public int Progress { get; set; }
        public int Max { get; set; }

        public void SetMessage(string message)
        {
            this.message = message;
        }

        public void SetProgressStyle(ProgressDialogStyle style) { }

        public override void Show()
        {
            base.Show();
            Console.WriteLine("dialog " + message);
        }
    }
}

namespace Android.Views
{
    public class View : Java.Lang.Object
    {
        internal int id;

        public View FindViewById(int id)
        {
            return this.id == id ? this : (this as ViewGroup)?.Children.Select(c => c.FindViewById(id)).FirstOrDefault(v => v != null);
        }

        public T FindViewById<T>(int id) where T : View
        {
            return (T)FindViewById(id);
        }
    }

    public class ViewGroup : View
    {
        public List<View> Children { get; } = new List<View>();

        public void AddView(View child)
        {
            Children.Add(child);
        }
    }

    // Loads Resources/layout/NAME.xml, a view per element by its tag, ids through Resource.Id.
    public class LayoutInflater
    {
        static readonly XNamespace android = "http://schemas.android.com/apk/res/android";
        readonly Type resource;

        internal LayoutInflater(Type activity)
        {
            resource = activity.Assembly.GetType(activity.Namespace + ".Resource");
        }

        public View Inflate(int resource, ViewGroup root)
        {
            string name = this.resource.GetNestedType("Layout").GetFields().First(f => (int)f.GetValue(null) == resource).Name;
            View view = Create(XElement.Load(Path.Combine(AppContext.BaseDirectory, "Resources", "layout", name + ".xml")));
            root?.AddView(view);
            return root ?? view;
        }

        View Create(XElement element)
        {
            var view = (View)Activator.CreateInstance(typeof(View).Assembly.GetTypes().First(t => t.Name == element.Name.LocalName && typeof(View).IsAssignableFrom(t)));
            string id = (string)element.Attribute(android + "id");
            if (id != null)
            {
                view.id = (int)resource.GetNestedType("Id").GetField(id.Substring(id.IndexOf('/') + 1)).GetValue(null);
            }
            foreach (XElement child in element.Elements())
            {
                ((ViewGroup)view).AddView(Create(child));
            }
            return view;
        }
    }
}

namespace Android.Widget
{
    public abstract class BaseAdapter<T> : Java.Lang.Object
    {
        public abstract long GetItemId(int position);
        public abstract T this[int position] { get; }
        public abstract int Count { get; }
        public abstract View GetView(int position, View convertView, ViewGroup parent);
    }

    public class LinearLayout : ViewGroup { }

    public class TextView : View
    {
        public string Text { get; set; }
    }

    public class ImageView : View
    {
        public Bitmap Bitmap { get; private set; }

        public void SetImageBitmap(Bitmap bm)
        {
            Bitmap = bm;
        }
    }
}

namespace Android.Webkit
{
    public interface IValueCallback
    {
        void OnReceiveValue(Java.Lang.Object value);
    }

    public class WebSettings
    {
        public bool JavaScriptEnabled { get; set; }
    }

    public class WebViewClient : Java.Lang.Object
    {
        public virtual void OnPageFinished(WebView view, string url) { }
    }

    // Keeps the history of the urls it is given; no page is fetched.
    public class WebView : View
    {
        readonly List<string> history = new List<string>();
        WebViewClient client;

        public WebSettings Settings { get; } = new WebSettings();

        public string Url
        {
            get { return history.LastOrDefault(); }
        }

        public void SetWebViewClient(WebViewClient client)
        {
            this.client = client;
        }

        public void LoadUrl(string url)
        {
            history.Add(url);
            // OnPageFinished runs before LoadUrl returns, unlike Android, which loads the page and
            // reports it later.
            Finished();
        }

        public void GoBack()
        {
            if (history.Count > 1)
            {
                history.RemoveAt(history.Count - 1);
                Finished();
            }
        }

        void Finished()
        {
            Console.WriteLine("webview " + Url);
            client?.OnPageFinished(this, Url);
        }
    }
}

namespace Android.Graphics
{
    public class Bitmap : Java.Lang.Object { }

    public static class BitmapFactory
    {
        static readonly byte[][] signatures = { new byte[] { 0x89, 0x50, 0x4E, 0x47 }, new byte[] { 0xFF, 0xD8, 0xFF }, Encoding.ASCII.GetBytes("GIF8") };

        // A bitmap for bytes that begin with a PNG, JPEG or GIF signature, else null.
        public static Bitmap DecodeByteArray(byte[] data, int offset, int length)
        {
            // Only the leading signature is checked, unlike Android, which decodes the whole image
            // and gives null for damaged data.
            return signatures.Any(s => length >= s.Length && data.Skip(offset).Take(s.Length).SequenceEqual(s)) ? new Bitmap() : null;
        }
    }
}
