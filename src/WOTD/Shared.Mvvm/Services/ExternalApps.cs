using Android.Content;
using Xamarin.Essentials;

namespace WOTD.Shared.Mvvm.Services
{
    /// <summary>
    /// Hands a web page (through Xamarin.Essentials' Browser, as the word page does) or a mail over to the
    /// apps that handle them.
    /// </summary>
    internal static class ExternalApps
    {
        public static void OpenUrl(string url) => Browser.OpenAsync(url);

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
