// Stand-in for Plugin.FirebasePushNotification: a token kept in the app's preferences, and push delivery as a notification.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Preferences;
using Plugin.FirebasePushNotification.Platforms.Android;
using Vendors;

namespace Plugin.FirebasePushNotification
{
    public class FirebasePushNotificationTokenEventArgs : EventArgs
    {
        public FirebasePushNotificationTokenEventArgs(string token) { Token = token; }
        public string Token { get; }
    }

    public delegate void FirebasePushNotificationTokenEventHandler(object source, FirebasePushNotificationTokenEventArgs e);

    public interface IFirebasePushNotification
    {
        string Token { get; }
        event FirebasePushNotificationTokenEventHandler OnTokenRefresh;
    }

    public static class CrossFirebasePushNotification
    {
        /// <summary>
        /// One instance per device, unlike the plugin's single process-wide Current.
        /// </summary>
        static readonly PerDevice<FirebasePushNotificationManager.Implementation> current = new PerDevice<FirebasePushNotificationManager.Implementation>();
        public static IFirebasePushNotification Current => current.Value;
    }

    public static class FirebasePushNotificationManager
    {
        internal const string TokenKey = "FirebasePushNotification.Token";

        public static string DefaultNotificationChannelId { get; set; } = "FirebasePushNotificationChannel";
        public static string DefaultNotificationChannelName { get; set; } = "General";
        public static int IconResource { get; set; }
        public static int LargeIconResource { get; set; }
        static Context AppContext => Application.Context;

        /// <summary>Creates the default channel; a token is issued (and OnTokenRefresh raised) on the UI thread if none is stored.</summary>
        public static void Initialize(Context context, bool resetToken, bool createDefaultChannel = true)
        {
            if (createDefaultChannel && Build.VERSION.SdkInt >= BuildVersionCodes.O)
                (context.GetSystemService(Context.NotificationService) as NotificationManager)?.CreateNotificationChannel(
                    new NotificationChannel(DefaultNotificationChannelId, DefaultNotificationChannelName, NotificationImportance.Default));
            if (resetToken || CrossFirebasePushNotification.Current.Token == null)
                Device.Post(() => ((Implementation)CrossFirebasePushNotification.Current).Refresh());
        }

        /// <summary>Reports a launch intent that came from a push tap (its extras are the push data).</summary>
        public static void ProcessIntent(Activity activity, Intent intent, bool enableDelayedResponse = true)
        {
            var extras = intent?.Extras;
            // Only logs the tap, whereas the plugin also raises its notification-opened event,
            // which this interface lacks.
            if (extras != null && extras.ContainsKey(DefaultPushNotificationHandler.PushMarker))
                Device.Log("FirebasePush", "opened " + extras);
        }

        /// <summary>
        /// Delivers a push as the plugin does when one arrives: shows a notification ("title", "body" or "message")
        /// whose tap opens the launcher activity with every data entry as a string extra (e.g. "word-id").
        /// </summary>
        public static void DeliverPush(IDictionary<string, string> data) => DefaultPushNotificationHandler.OnReceived(AppContext, data);

        internal sealed class Implementation : IFirebasePushNotification
        {
            public string Token => PreferenceManager.GetDefaultSharedPreferences(AppContext).GetString(TokenKey, null);

            public event FirebasePushNotificationTokenEventHandler OnTokenRefresh;

            internal void Refresh()
            {
                // The token is two random GUIDs made on the device, not one issued by Firebase
                // Cloud Messaging, so nothing can be sent to it.
                var token = Guid.NewGuid().ToString("N") + ":" + Guid.NewGuid().ToString("N");
                PreferenceManager.GetDefaultSharedPreferences(AppContext).Edit().PutString(TokenKey, token).Apply();
                OnTokenRefresh?.Invoke(this, new FirebasePushNotificationTokenEventArgs(token));
            }
        }
    }
}

namespace Plugin.FirebasePushNotification.Platforms.Android
{
    using global::Android.App;
    using global::Android.Content;
    using global::AndroidX.Core.App;

    /// <summary>Builds and posts the notification for an arrived push.</summary>
    public static class DefaultPushNotificationHandler
    {
        internal const string PushMarker = "google.message_id";
        static int requestCode;

        /// <summary>
        /// Static and taking string values here, whereas the plugin's handler is an instance that
        /// takes object-valued data.
        /// </summary>
        public static void OnReceived(Context context, IDictionary<string, string> data)
        {
            data ??= new Dictionary<string, string>();
            data.TryGetValue("title", out var title);
            if (!data.TryGetValue("body", out var body)) data.TryGetValue("message", out body);
            Device.Log("FirebasePush", "received {" + string.Join(", ", data.Select(kv => kv.Key + "=" + kv.Value)) + "}");

            var intent = context.PackageManager.GetLaunchIntentForPackage(context.PackageName);
            intent.SetFlags(ActivityFlags.ClearTop | ActivityFlags.SingleTop);
            intent.PutExtra(PushMarker, Guid.NewGuid().ToString());
            foreach (var kv in data) intent.PutExtra(kv.Key, kv.Value);
            var id = ++requestCode;
            var pendingIntent = PendingIntent.GetActivity(context, id, intent, PendingIntentFlags.UpdateCurrent);

            var notification = new NotificationCompat.Builder(context, FirebasePushNotificationManager.DefaultNotificationChannelId)
                .SetSmallIcon(FirebasePushNotificationManager.IconResource)
                .SetContentTitle(title)
                .SetContentText(body)
                .SetAutoCancel(true)
                .SetContentIntent(pendingIntent)
                .Build();
            (context.GetSystemService(Context.NotificationService) as NotificationManager)?.Notify(id, notification);
        }
    }
}
