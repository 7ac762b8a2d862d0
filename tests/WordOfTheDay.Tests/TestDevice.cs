using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.Host;
using Android.Runtime;
using Android.Widget;
using WordsApi;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WordOfTheDay.Tests
{
    /// <summary>
    /// The app on the Android stand-in, against the words server started once in this process on a free loopback port.
    /// </summary>
    public static class TestDevice
    {
        static readonly Lazy<string> server = new Lazy<string>(() => WordsServer.Start("http://127.0.0.1:0").Urls.First());

        public static WordStore Server { get { _ = server.Value; return WordsServer.Store; } }

        /// <summary>
        /// A new device whose app talks to the test server: on an empty data folder (a fresh install), or on the
        /// given one (the same device started again, as after its process ended).
        /// </summary>
        public static Phone NewPhone(string dataDir = null)
        {
            var url = server.Value;
            var phone = new Phone(typeof(Droid.Core.Mvvm.WordOfTheDayMvvmApplication).Assembly,
                dataDir ?? Path.Combine(Path.GetTempPath(), "wotd-tests", Guid.NewGuid().ToString("N")));
            AppPackage.SetValue("string", "NewApiURL", url);
            AppPackage.SetValue("string", "CdnURL", url);
            return phone;
        }

        /// <summary>A device whose app process runs (started by a system event), onboarding done, whose app has shown
        /// nothing yet: on a fresh install, or on the given data folder.</summary>
        public static Phone ColdPhone(string dataDir = null)
        {
            var phone = NewPhone(dataDir);
            phone.Boot();
            Wotd.Shared.Settings.NeedsToShowOnBoarding = false;
            return phone;
        }

        /// <summary>Launches the app with onboarding already done (beforeLaunch sets the device up first) and waits
        /// for today's word on the Home tab, its pager starting at the server's first word (the start's sync is in).</summary>
        public static Phone LaunchMain(string dataDir = null, Action<Phone> beforeLaunch = null)
        {
            var phone = ColdPhone(dataDir);
            beforeLaunch?.Invoke(phone);
            phone.Launch();
            var today = Server.FindByDate(DateTime.Today).Name;
            var first = Server.Snapshot().Words.Min(w => w.Date);
            Assert.True(phone.RunUntil(() => Text(phone, "text_word") == today && MainScreen(phone).FirstWordDate == first, 20000), phone.Screen());
            return phone;
        }

        /// <summary>A fresh install launched to the welcome screen, then Get started.</summary>
        public static Phone StartSetup(Action beforeSetup = null)
        {
            var phone = NewPhone();
            phone.Boot();
            phone.Launch();
            Assert.True(phone.RunUntil(() => Text(phone, "next") == "Get started", 20000), phone.Screen());
            beforeSetup?.Invoke();
            phone.Execute("tap next");
            Assert.True(phone.RunUntil(() => Text(phone, "yes") != null, 10000), phone.Screen());
            return phone;
        }

        public static Droid.Core.Mvvm.Views.MainScreenView MainScreen(Phone phone) =>
            ((AndroidX.Fragment.App.FragmentActivity)phone.TopActivity).SupportFragmentManager.Fragments.OfType<Droid.Core.Mvvm.Views.MainScreenView>().Single();

        public static string Text(Phone phone, string id) => (phone.Find(id) as TextView)?.Text;

        /// <summary>Runs the app's async code on the UI thread until it ends.</summary>
        public static T Await<T>(Phone phone, Func<Task<T>> work)
        {
            Task<T> task = null;
            phone.Run(() => task = work());
            Assert.True(phone.RunUntil(() => task.IsCompleted, 10000));
            return task.Result;
        }

        /// <summary>Runs the work with the device's culture set to Thai, whose calendar is Buddhist.</summary>
        public static void InThaiCulture(Action work)
        {
            var culture = System.Globalization.CultureInfo.CurrentCulture;
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("th-TH");
            try { work(); }
            finally { System.Globalization.CultureInfo.CurrentCulture = culture; }
        }

        public static int LogCount(Phone phone, string text) { lock (phone.Log) return phone.Log.Count(l => l.Contains(text)); }

        /// <summary>The next time the clock shows hour:minute: today, else tomorrow.</summary>
        public static DateTime NextDaily(int hour, int minute)
        {
            var at = DateTime.Today.AddHours(hour).AddMinutes(minute);
            return at < DateTime.Now ? at.AddDays(1) : at;
        }
    }
}
