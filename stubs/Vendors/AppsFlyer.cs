// Stand-in for the AppsFlyer SDK (Com.Appsflyer) and its attribution wrapper (AppsFlyerSDK): tracking goes to the device log.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Preferences;
using Vendors;

namespace Com.Appsflyer
{
    public interface IAppsFlyerConversionListener { }

    public class AppsFlyer2dXConversionCallback : Java.Lang.Object, IAppsFlyerConversionListener { }

    public sealed class AppsFlyerLib : Java.Lang.Object
    {
        internal const string UidKey = "appsflyer.AF_INSTALLATION";
        string devKey;

        public static AppsFlyerLib Instance { get; } = new AppsFlyerLib();

        /// <summary>
        /// The conversion listener is not kept, so it never receives conversion data as the
        /// AppsFlyer SDK would deliver it.
        /// </summary>
        public AppsFlyerLib Init(string key, IAppsFlyerConversionListener conversionListener, Context context)
        {
            devKey = key;
            Device.Log("AppsFlyer", "init");
            return this;
        }

        /// <summary>Starts tracking: the install gets an AppsFlyer id kept in the app's preferences.</summary>
        public void StartTracking(Application application, string key)
        {
            if (string.IsNullOrEmpty(key ?? devKey))
            {
                Device.Log("AppsFlyer", "not started: no dev key");
                return;
            }
            var prefs = PreferenceManager.GetDefaultSharedPreferences(Application.Context);
            if (!prefs.Contains(UidKey))
            {
                var uid = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + "-" + (Random.Shared.NextInt64() & long.MaxValue);
                prefs.Edit().PutString(UidKey, uid).Apply();
            }
            Device.Log("AppsFlyer", "tracking started, uid " + prefs.GetString(UidKey, null));
        }

        /// <summary>
        /// Events go only to the device log; none reaches AppsFlyer.
        /// </summary>
        public void TrackEvent(Context context, string eventName, IDictionary<string, Java.Lang.Object> eventValues) =>
            Device.Log("AppsFlyer", "event " + eventName + " {" + string.Join(", ", (eventValues ?? new Dictionary<string, Java.Lang.Object>()).Select(kv => kv.Key + "=" + kv.Value)) + "}");
    }
}

namespace AppsFlyerSDK
{
    public class AppsFlyerAttribution
    {
        public string AfUid { get; set; }
    }

    public sealed class AppsFlyerLib
    {
        public static AppsFlyerLib Instance { get; } = new AppsFlyerLib();

        /// <summary>The AppsFlyer id that tracking stored in the preferences, or null before tracking ever started.</summary>
        public AppsFlyerAttribution GetAttributionIdFromSharedPreferences()
        {
            var uid = PreferenceManager.GetDefaultSharedPreferences(Application.Context).GetString(Com.Appsflyer.AppsFlyerLib.UidKey, null);
            return uid == null ? null : new AppsFlyerAttribution { AfUid = uid };
        }
    }
}
