// Shared helpers for the vendor stand-ins: device log lines, posting to the UI thread, loading an image URL into a view.
using System;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Android.OS;
using Android.Util;
using Android.Widget;

namespace Vendors
{
    internal static class Device
    {
        public static void Log(string tag, string message) => Android.Util.Log.WriteLine(LogPriority.Info, tag, message);

        public static void Post(Action action) => new Handler(Looper.MainLooper).Post(action);
    }

    /// <summary>State a vendor SDK keeps per app process: one value per device (Android.Host.Phone).</summary>
    internal sealed class PerDevice<T> where T : class, new()
    {
        readonly ConditionalWeakTable<object, T> values = new ConditionalWeakTable<object, T>();
        readonly T noDevice = new T();
        public T Value => Android.Host.Phone.Current is { } phone ? values.GetValue(phone, _ => new T()) : noDevice;
    }

    /// <summary>Fetches an image over HTTP off the UI thread, then sets it on the view and reports back on the UI thread.</summary>
    internal static class ImageFetch
    {
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        public static void Into(ImageView view, string url, Action onSuccess, Action<Exception> onError)
        {
            if (string.IsNullOrEmpty(url))
            {
                Device.Post(() => onError?.Invoke(new ArgumentException("Path must not be empty.")));
                return;
            }
            if (url.StartsWith("resource://", StringComparison.OrdinalIgnoreCase))
            {
                Device.Post(() => { Show(view, url); onSuccess?.Invoke(); });
                return;
            }
            Task.Run(async () =>
            {
                try
                {
                    using var response = await http.GetAsync(url);
                    response.EnsureSuccessStatusCode();
                    await response.Content.ReadAsByteArrayAsync();
                    Device.Post(() => { Show(view, url); onSuccess?.Invoke(); });
                }
                catch (Exception ex)
                {
                    Device.Post(() => onError?.Invoke(ex));
                }
            });
        }

        static void Show(ImageView view, string url) => view?.SetImageDrawable(new FFImageLoading.Drawables.SelfDisposingBitmapDrawable(url));
    }
}
