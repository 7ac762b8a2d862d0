/*
 * Builds the fixed path of the JPEG used for shared images, inside the current activity's cache
 * directory.
 */
using System.IO;
using Xamarin.Essentials;

namespace WordOfTheDay.Droid.Utils
{
    public class Path
    {
        public static string ShareBitmapPath
        {
            get
            {
                var cachesDir = Xamarin.Essentials.Platform.CurrentActivity.CacheDir;
                return System.IO.Path.Combine(cachesDir.AbsolutePath, "wod_share.jpg");
            }
        }
    }
}
