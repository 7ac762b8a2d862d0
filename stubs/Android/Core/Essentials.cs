// Stand-in for the Android part of Xamarin.Essentials (Platform, MainThread, Browser) over the device.
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Host;
using Android.OS;

namespace Xamarin.Essentials
{
    public static class Platform
    {
        public static void Init(Activity activity, Bundle bundle) { }
        public static void Init(Application application) { }
        public static Context AppContext => Application.Context;
        /// <summary>The activity in front (Essentials tracks it through the activity lifecycle callbacks).</summary>
        public static Activity CurrentActivity => Phone.Current?.TopActivity;
    }

    public static class MainThread
    {
        public static bool IsMainThread => Looper.MainLooper?.IsCurrentThread == true;
        public static void BeginInvokeOnMainThread(Action action)
        {
            if (IsMainThread) action();
            else Looper.MainLooper.Post(action);
        }
    }

    public static class Browser
    {
        /// <summary>Opens the URI in the device's browser (a VIEW intent to another app).</summary>
        public static Task<bool> OpenAsync(string uri)
        {
            var intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(new Uri(uri).AbsoluteUri)).AddFlags(ActivityFlags.NewTask);
            MainThread.BeginInvokeOnMainThread(() => Application.Context.StartActivity(intent));
            return Task.FromResult(true);
        }
    }
}
