// Stand-in for FFImageLoading (core, Views, Drawables, Work, Transformations) and its MvvmCross views (FFImageLoading.Cross).
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Vendors;

namespace FFImageLoading
{
    public sealed class ImageService
    {
        public static ImageService Instance { get; } = new ImageService();

        public Work.TaskParameter LoadUrl(string url) => new Work.TaskParameter(url);
    }
}

namespace FFImageLoading.Work
{
    public class TaskParameter
    {
        internal TaskParameter(string path) { Path = path; }
        public string Path { get; }

        /// <summary>Loads the URL off the UI thread and sets it on the view; a failure is logged.</summary>
        public void Into(ImageView imageView) =>
            ImageFetch.Into(imageView, Path, null, ex => Device.Log("FFImageLoading", "failed " + Path + ": " + ex.Message));
    }
}

namespace FFImageLoading.Drawables
{
    /// <summary>The loaded image: a drawable marker holding its source (a URL or a resource:// path).</summary>
    public class SelfDisposingBitmapDrawable : Android.Graphics.Drawables.BitmapDrawable
    {
        public SelfDisposingBitmapDrawable(string source) : base(null, null) { Source = source; }
        public string Source { get; }
        public override string ToString() => Source;
    }
}

namespace FFImageLoading.Transformations
{
    // The app only imports this namespace.
    public abstract class TransformationBase { }
}

namespace FFImageLoading.Views
{
    public class ImageViewAsync : ImageView
    {
        public ImageViewAsync(Context context) : base(context) { }
        public ImageViewAsync(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected ImageViewAsync(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
    }
}

namespace FFImageLoading.Cross
{
    public class MvxCachedImageView : Views.ImageViewAsync
    {
        string imagePath;
        public MvxCachedImageView(Context context) : base(context) { }
        public MvxCachedImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected MvxCachedImageView(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }

        /// <summary>A URL (loaded over HTTP) or a resource://Name?assembly=... path (kept as the image's source).</summary>
        public string ImagePath
        {
            get => imagePath;
            set
            {
                imagePath = value;
                if (value == null) SetImageDrawable(null);
                else new Work.TaskParameter(value).Into(this);
            }
        }
    }

    public class MvxSvgCachedImageView : MvxCachedImageView
    {
        public MvxSvgCachedImageView(Context context) : base(context) { }
        public MvxSvgCachedImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected MvxSvgCachedImageView(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }

        /// <summary>Text substitutions for the SVG source; the stand-in draws nothing, so they change nothing it shows.</summary>
        public Dictionary<string, string> ReplaceStringMap { get; set; }
    }
}
