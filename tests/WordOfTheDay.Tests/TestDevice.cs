using System;
using System.IO;
using System.Linq;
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

        /// <summary>Launches the app with onboarding already done and waits for today's word on the Home tab.</summary>
        public static Phone LaunchMain()
        {
            var phone = NewPhone();
            phone.Boot();
            Wotd.Shared.Settings.NeedsToShowOnBoarding = false;
            phone.Launch();
            Assert.True(phone.RunUntil(() => Text(phone, "text_word") != null, 20000), phone.Screen());
            return phone;
        }

        public static Droid.Core.Mvvm.Views.MainScreenView MainScreen(Phone phone) =>
            ((AndroidX.Fragment.App.FragmentActivity)phone.TopActivity).SupportFragmentManager.Fragments.OfType<Droid.Core.Mvvm.Views.MainScreenView>().Single();

        public static string Text(Phone phone, string id) => (phone.Find(id) as TextView)?.Text;
    }
}
