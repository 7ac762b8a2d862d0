// Stand-in for Firebase core and Firebase Analytics (Firebase, Firebase.Analytics): events go to the device log.
using Android.Content;
using Android.OS;
using Vendors;

namespace Firebase
{
    public sealed class FirebaseApp : Java.Lang.Object
    {
        static FirebaseApp instance;

        public static FirebaseApp InitializeApp(Context context)
        {
            if (instance == null)
            {
                instance = new FirebaseApp();
                Device.Log("Firebase", "FirebaseApp initialized");
            }
            return instance;
        }
    }
}

namespace Firebase.Analytics
{
    public sealed class FirebaseAnalytics : Java.Lang.Object
    {
        static readonly FirebaseAnalytics instance = new FirebaseAnalytics();

        public static FirebaseAnalytics GetInstance(Context context) => instance;

        /// <summary>
        /// Events are only logged here, never sent to Firebase as the real Analytics does.
        /// </summary>
        public void LogEvent(string name, Bundle parameters) =>
            Device.Log("FirebaseAnalytics", "event " + name + " " + (parameters?.ToString() ?? "Bundle[{}]"));
    }
}
