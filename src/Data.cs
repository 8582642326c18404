using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;

namespace ludomania
{
    /// <summary>
    /// All fields default to empty strings, never null.
    /// </summary>
    public class Data
    {
        public string Heading;
        public string SubHeading;
        public string ImageURI;

        public Data()
        {
            Heading = "";
            SubHeading = "";
            ImageURI = "";
        }
    }

    public class DataAdapter : BaseAdapter<Data>
    {
        List<Data> items;
        Activity context;

        public DataAdapter(Activity context, List<Data> items)
        {
            this.context = context;
            this.items = items;
        }

        /// <summary>
        /// The item id is simply the row position.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        public override Data this[int position]
        {
            get { return items[position]; }
        }

        public override int Count
        {
            get { return items.Count; }
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            Data item = items[position];
            View view = convertView;

            // A recycled row view is reused; a new layout is inflated only when there is none to
            // reuse.
            if (view == null)
            {
                view = context.LayoutInflater.Inflate(Resource.Layout.customlayout, null);
            }

            view.FindViewById<TextView>(Resource.Id.Heading).Text = item.Heading;
            view.FindViewById<TextView>(Resource.Id.SubHeading).Text = item.SubHeading;
            // The image is downloaded again on every GetView call, including for recycled rows, on a
            // worker thread: Android allows no network use on the main thread.
            Bitmap imageBitmap = Task.Run(() => GetImageBitmapFromUrl(item.ImageURI)).Result;
            view.FindViewById<ImageView>(Resource.Id.Image).SetImageBitmap(imageBitmap);

            return view;
        }


        private Bitmap GetImageBitmapFromUrl(string url)
        {
            Bitmap imageBitmap = null;

            // The text "null" and the default empty string count as having no image. The resulting
            // null bitmap leaves the ImageView blank.
            if (url == "null" || url == "")
            {
                return imageBitmap;
            }

            // An image that cannot be downloaded leaves the bitmap null too.
            try
            {
                using (var webClient = new WebClient())
                {
                    var imageBytes = webClient.DownloadData(url);
                    // Empty data gives a null bitmap. DecodeByteArray also returns null for bytes it
                    // cannot decode.
                    if (imageBytes != null && imageBytes.Length > 0)
                    {
                        imageBitmap = BitmapFactory.DecodeByteArray(imageBytes, 0, imageBytes.Length);
                    }
                }
            }
            catch (WebException)
            {

            }

            return imageBitmap;
        }

    }
}
