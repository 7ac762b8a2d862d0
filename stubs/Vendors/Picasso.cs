// Stand-in for Square.Picasso: loads a URL over HTTP off the UI thread into an ImageView, with success/error callbacks.
using System;
using Android.Content;
using Android.Widget;
using Vendors;

namespace Square.Picasso
{
    public sealed class Picasso : Java.Lang.Object
    {
        static readonly Picasso instance = new Picasso();

        public static Picasso With(Context context) => instance;

        public RequestCreator Load(string path)
        {
            if (path != null && path.Trim().Length == 0) throw new ArgumentException("Path must not be empty.");
            return new RequestCreator(path);
        }
    }

    public sealed class RequestCreator : Java.Lang.Object
    {
        readonly string path;
        internal RequestCreator(string path) { this.path = path; }

        /// <summary>A null path only clears the view (no callback), as Picasso does.</summary>
        public void Into(ImageView target, Action onSuccess, Action<Exception> onError)
        {
            if (path == null) target.SetImageDrawable(null);
            else ImageFetch.Into(target, path, onSuccess, onError);
        }
    }
}
