using Android.Content;
using Xamarin.Essentials;
using AndroidUri = Android.Net.Uri;

namespace WOTD.Shared.Mvvm.Services
{
    /// <summary>
    /// Hands a web page or a mail over to the apps that handle them, from the current activity.
    /// </summary>
    internal static class ExternalApps
    {
        public static void OpenUrl(string url)
        {
            var intent = new Intent();
            intent.SetAction(Intent.ActionView);
            intent.AddCategory(Intent.CategoryBrowsable);
            intent.SetData(AndroidUri.Parse(url));
            Platform.CurrentActivity?.StartActivity(intent);
        }

        public static void SendMail(string to, string subject, string body, string chooserTitle)
        {
            var intent = new Intent(Intent.ActionSend);
            intent.SetType("message/rfc822");
            intent.PutExtra(Intent.ExtraEmail, new[] { to });
            intent.PutExtra(Intent.ExtraSubject, subject);
            intent.PutExtra(Intent.ExtraText, body);
            Platform.CurrentActivity?.StartActivity(Intent.CreateChooser(intent, chooserTitle));
        }
    }
}
