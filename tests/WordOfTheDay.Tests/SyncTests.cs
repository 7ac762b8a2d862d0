/*
 * Runs the app against the shared test server and checks how its local word table, settings and
 * adverts follow the server's data. Each test starts the app through Start, which launches a new
 * process on the old device's data folder. The app's state is read through a WordRepository
 * created on the UI thread. Every test shares one server store and tests run one at a time, so any
 * server change a test makes is undone in a finally block, even when an assertion fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.Host;
using Android.Runtime;
using AndroidX.ViewPager.Widget;
using Com.Prolificinteractive.Materialcalendarview;
using MvvmCross;
using Plugin.FirebasePushNotification;
using SQLite;
using WordOfTheDay.Droid;
using WordOfTheDay.Droid.Core;
using Wotd.Shared;
using WOTD.Shared.Mvvm.Models.Enums;
using Xunit;
using static WordOfTheDay.Tests.TestDevice;
using ApiWord = WordsApi.Word;

namespace WordOfTheDay.Tests
{
    public class SyncTests
    {
        /// <summary>
        /// A new repository is built on each call, through Await, so creation runs on the app's UI
        /// thread like every repository call here.
        /// </summary>
        static WordRepository Repo(Phone phone) => Await(phone, () => WordRepository.Create(ApplicationOptions.Current));

        /// <summary>
        /// Reads by date through GetByDateAsync, which these tests treat as the local copy, unlike
        /// GetAsync(date), which can go to the server.
        /// </summary>
        static Word Local(Phone phone, DateTime date) => Await(phone, () => Repo(phone).GetByDateAsync(date));

        /// <summary>Starts the app on this device's data (a new process, as after the old one was killed), the
        /// onboarding done as it leaves it; waits for today's word.</summary>
        static Phone Start(Phone old = null, Action<Phone> beforeLaunch = null)
        {
            // Back closes the old app first, so the next launch starts over on the same data
            // folder; with no old phone the device is a fresh install.
            old?.Execute("back");
            return LaunchMain(old?.DataDir, phone =>
            {
                // Set on every start, fresh or not, and before beforeLaunch, so a caller's setup
                // can still change it.
                Settings.NewFeatureScreenPresented = true;
                beforeLaunch?.Invoke(phone);
            });
        }

        /// <summary>
        /// Name and ClearName are the same, and the date is the given number of days from today.
        /// </summary>
        static ApiWord NewWord(int id, int days) => new ApiWord
        {
            Id = id, Date = DateTime.Today.AddDays(days), Name = "word" + id, ClearName = "word" + id, Description = "Made up.",
        };

        [Fact]
        public void FullSyncMirrorsTheServerAndANewOlderWordMovesTheFirstDateOfHomeAndCalendar()
        {
            var phone = Start();
            // 32 is the pager's page count for the server's starting data.
            Assert.True(phone.RunUntil(() => ((ViewPager)phone.Find("homeViewPager")).Adapter?.Count == 32, 10000));
            var (words, hash) = Server.Snapshot();
            // The hash the app stored matches the server's, so the start's full sync has finished.
            Assert.Equal(hash, Settings.DatabaseHash);
            // Both sides are ordered by id and compared by id, name and date, so the local table
            // holds exactly the server's words.
            Assert.Equal(words.Select(w => (w.Id, w.Name, w.Date)),
                Await(phone, () => Repo(phone).GetAllAsync()).OrderBy(w => w.Id).Select(w => (w.Id, w.Name, w.Date)));

            // Forty days back is older than any other word on the server.
            Server.AddWord(NewWord(140, -40));
            try
            {
                // The relaunch is a new process on the same data, so the sync runs again.
                phone = Start(phone);
                // One word 40 days back lifts the count by ten, from 32 to 42, so the pages follow
                // the span from the first date, not the number of words.
                Assert.True(phone.RunUntil(() => ((ViewPager)phone.Find("homeViewPager")).Adapter?.Count == 42, 10000));
                Assert.Equal("word140", Local(phone, DateTime.Today.AddDays(-40))?.Name);
                phone.Execute("tab mainToolbarBottom 2");
                var min = ((MaterialCalendarView)phone.Find("calendarCalendarView")).MinimumDate;
                // The calendar's month counts from zero, hence the +1 when building the DateTime.
                Assert.Equal(DateTime.Today.AddDays(-40), new DateTime(min.Year, min.Month + 1, min.Day));
            }
            finally
            {
                Server.RemoveWord(140);
            }
        }

        [Fact]
        public void DownloadAllSkipsAnUnchangedHashElseDeletesInsertsAndUpdatesAndRaisesDataUpdated()
        {
            var phone = Start();
            // The start's own syncs end first; the edits go through the app's pooled connection, so they queue
            // behind any write of the app's instead of meeting a locked database.
            var hash = Server.Hash;
            Assert.True(phone.RunUntil(() => Settings.DatabaseHash == hash, 10000));
            phone.Settle(1000);
            var repo = Repo(phone);
            // A second connection straight to the app's database file edits rows behind the
            // repository, to see which of them a sync puts right.
            var db = new SQLiteAsyncConnection(PathUtil.GetDbPath(null, ApplicationOptions.Current.AppVersion));
            // Id 999 is not on the server, so only a sync that deletes rows can remove it.
            Await(phone, () => db.InsertAsync(new Word { Id = 999, Date = DateTime.Today.AddDays(-3), Name = "stray", ClearName = "stray" }));
            // Word 102 gets a description the server doesn't have.
            Await(phone, () => db.ExecuteAsync("UPDATE Word SET Description = ? WHERE Id = ?", "stale", 102));
            int updates = 0;
            EventHandler count = (s, e) => updates++;
            WordsList.Instance.DataUpdated += count;
            // Word 120 is kept before it is removed below, so finally can add it back.
            var dropped = Server.Find(120);
            try
            {
                // DownloadAllAsync returns a plain Task; the lambda returns 0 to fit Await's
                // Task<T>. With the server hash unchanged the call skips: no DataUpdated, and the
                // stray and stale rows stay.
                Await(phone, async () => { await repo.DownloadAllAsync(); return 0; });
                Assert.Equal(0, updates);
                Assert.NotNull(Await(phone, () => repo.GetAsync(999)));
                Assert.Equal("stale", Await(phone, () => repo.GetAsync(102)).Description);

                // Removing 120 and adding 141 changes the server hash, so the next call does a
                // real sync.
                Server.RemoveWord(120);
                Server.AddWord(NewWord(141, -35));
                Await(phone, async () => { await repo.DownloadAllAsync(); return 0; });
                // One DataUpdated for the changed sync; afterwards the ids match the server's (999
                // and 120 gone, 141 in) and 102 has its server description back.
                Assert.Equal(1, updates);
                Assert.Equal(Server.Hash, Settings.DatabaseHash);
                var ids = Await(phone, () => repo.GetAllAsync()).Select(w => w.Id).ToList();
                Assert.Equal(Server.Snapshot().Words.Select(w => w.Id), ids.OrderBy(i => i));
                Assert.Equal(Server.Find(102).Description, Await(phone, () => repo.GetAsync(102)).Description);

                // An empty table (a new app version's database file) is filled although the hash is unchanged.
                Await(phone, () => db.DeleteAllAsync<Word>());
                Await(phone, async () => { await repo.DownloadAllAsync(); return 0; });
                Assert.Equal(ids.Count, Await(phone, () => repo.GetAllAsync()).Count);
            }
            finally
            {
                // WordsList.Instance is static, so without this the handler would stay attached
                // for later tests.
                WordsList.Instance.DataUpdated -= count;
                Server.RemoveWord(141);
                Server.AddWord(dropped);
            }
        }

        [Fact]
        public void TodaysWordIsFetchedAgainWhenTheAppComesBack()
        {
            var phone = Start();
            var today = Server.FindByDate(DateTime.Today);
            // The clone keeps today's id, so adding it takes the place of today's word on the
            // server; finally adds the original back the same way.
            var edited = today.Clone();
            edited.Description = "Told again, differently.";
            Server.AddWord(edited);
            try
            {
                // Home and launch bring the same process back to the foreground, not a new start,
                // and that return alone must refetch today's word.
                phone.Execute("home");
                phone.Execute("launch");
                Assert.True(phone.RunUntil(() => Local(phone, DateTime.Today).Description == edited.Description, 10000));
            }
            finally
            {
                Server.AddWord(today);
            }
        }

        [Fact]
        public void LookupsByIdAndDateFallBackToTheServerAndStoreTheRow()
        {
            var phone = Start();
            var repo = Repo(phone);
            // Both are added after the start, so neither is in the app's table yet.
            Server.AddWord(NewWord(150, 3));
            Server.AddWord(NewWord(151, -45));
            try
            {
                Assert.Equal("word150", Await(phone, () => repo.GetAsync(150))?.Name);
                Assert.Equal("word151", Await(phone, () => repo.GetAsync(DateTime.Today.AddDays(-45)))?.Name);
                // Local then finds the row the date lookup fetched, so the lookup stored it.
                Assert.Equal("word151", Local(phone, DateTime.Today.AddDays(-45))?.Name);
                // GetAllAsync lists 150 too, so the id lookup stored its row as well.
                Assert.Contains(Await(phone, () => repo.GetAllAsync()), w => w.Id == 150);
                // Ids and dates the server doesn't have give null.
                Assert.Null(Await(phone, () => repo.GetAsync(998)));
                Assert.Null(Await(phone, () => repo.GetAsync(DateTime.Today.AddDays(-400))));
            }
            finally
            {
                Server.RemoveWord(150);
                Server.RemoveWord(151);
            }
        }

        [Fact]
        public void TheServerConfigReachesTheAppConfigAndTheInterstitialLimits()
        {
            var config = Server.Config;
            // Changed on the server before Start, so the app reads the new value during the start.
            config["InterstitialCooldown"] = 7;
            try
            {
                Start();
                var app = Mvx.IoCProvider.Resolve<IConfigurationService>().AppConfig;
                Assert.Equal((string)config["AppPromo"]["DirectLink"], app.AppPromo.DirectLink);
                Assert.Equal(AppPackage.Value("string", "NewApiURL") + "/images/promo-x2.png", app.AppPromo.ImageLinkx2);
                // Cooldown and interstitial cap both land in Settings; the cap is compared with
                // the server's unchanged value.
                Assert.Equal((7, (int)config["MaxInterstitials"]), (Settings.InterstitialCooldown, Settings.MaxInterstitials));
            }
            finally
            {
                config["InterstitialCooldown"] = 180;
            }
        }

        [Fact]
        public void InstallationInfoReachesTheServer()
        {
            var phone = Start();
            var id = Settings.AppInstallationId;
            WordsApi.Installation info = null;
            // The record is keyed by the app's installation id and arrives some time after the
            // start, hence the wait.
            Assert.True(phone.RunUntil(() => Server.Installations.TryGetValue(id, out info)));
            // The device token is expected empty and the device type "1"; the operating system is
            // sent as the Android enum's number in text.
            Assert.Equal((id, "", CrossFirebasePushNotification.Current.Token, ApplicationOptions.Current.AppVersion, "1", ((int)OsType.Android).ToString()),
                (info.KeychainId, info.DeviceToken, info.FibToken, info.AppVersion, info.DeviceType, info.OperatingSystem));
        }

        [Fact]
        public void InterstitialShowsFromTheThirdLaunchThroughItsNetworkWithinCooldownAndCap()
        {
            const string shown = "interstitial shown ";
            var phone = Start();
            phone = Start(phone);
            // Two starts count two launches and show no interstitial, and no AdMob or Facebook
            // advert is loaded by then.
            Assert.Equal(2, Settings.LaunchesCount);
            Assert.Equal(0, LogCount(phone, shown));
            Assert.Null(AdvertRepository.SharedRepository.FindAdvert(new List<AdvertType> { AdvertType.AdMob, AdvertType.Facebook }));

            // With no cooldown, the third start shows one.
            Server.Config["InterstitialCooldown"] = 0;
            try
            {
                phone = Start(phone);
                Assert.True(phone.RunUntil(() => LogCount(phone, "advert_view") == 1, 10000), string.Join("\n", phone.Log));
                // The showing goes through exactly one of the two networks' units.
                Assert.Equal(1, LogCount(phone, shown + "unit-interstitial-1") + LogCount(phone, shown + "placement-native-1"));
                Assert.Equal(1, LogCount(phone, "event advert_view Bundle[{event_name=advert_view, event_value=ListFragmentAfterHost}]"));
                // Either network's close message counts, and exactly one must appear.
                Assert.True(phone.RunUntil(() => LogCount(phone, "interstitial closed") + LogCount(phone, "interstitial dismissed") == 1, 5000));
                Assert.Equal(1, Settings.IntersCounter);

                // Two returns to the foreground: the first shows a second interstitial and the
                // second shows none, so with the cooldown at zero the cap stops it at two.
                phone.Execute("home");
                phone.Execute("launch");
                Assert.True(phone.RunUntil(() => LogCount(phone, "advert_view") == 2, 10000));
                phone.Execute("home");
                phone.Execute("launch");
                phone.Settle(1000);
                Assert.Equal(2, LogCount(phone, shown));
            }
            finally
            {
                // Back to 180 for the remaining checks and the tests after this one.
                Server.Config["InterstitialCooldown"] = 180;
            }

            // A new process starts the log afresh; with the 180 cooldown, the return right after
            // the first showing shows nothing.
            phone = Start(phone);
            Assert.True(phone.RunUntil(() => LogCount(phone, "advert_view") == 1, 10000));
            phone.Execute("home");
            phone.Execute("launch");
            phone.Settle(1000);
            Assert.Equal(1, LogCount(phone, shown));

            var pool = AdvertRepository.SharedRepository;
            Assert.Equal("https://example.org/apps/rhyme-pad", pool.FindAdvert(new List<AdvertType> { AdvertType.AppPromo }).DestinationUrl);
            // The download points at a path named missing under the API URL; afterwards the
            // full-screen image advert is still found in the pool.
            pool.DownloadData(AppPackage.Value("string", "NewApiURL") + "/missing", "x", ApplicationOptions.Current, Device.Instance);
            phone.Settle(500);
            Assert.EndsWith("/images/ad-cards-full.png", pool.FindAdvert(new List<AdvertType> { AdvertType.FullscreenPhoneImage }).FullscreenImageUrl);
        }

        [Fact]
        public void OldFavouritesAreRestoredByClearNameOnce()
        {
            // Before launch, an old-style words table is written to the databases folder, with
            // is_favourite 1 on four rows and 0 on plisk.
            var phone = Start(beforeLaunch: p =>
            {
                var dir = Path.Combine(p.DataDir, "databases");
                Directory.CreateDirectory(dir);
                using var db = new SQLiteConnection(Path.Combine(dir, "wordsdatabase"));
                db.Execute("CREATE TABLE words (name TEXT, clearname TEXT, date TEXT, is_favourite INTEGER)");
                foreach (var (name, days, fav) in new[] { ("glimber", -1, 1), ("tovel", 0, 1), ("plisk", -5, 0), ("gone", -2, 1), ("tomorrel", 1, 1) })
                    db.Execute("INSERT INTO words VALUES (?, ?, ?, ?)", name, name, DateTime.Today.AddDays(days).ToString("yyyy-MM-dd"), fav);
            });
            // It waits for more than one id, then checks the whole list in order, the leading 0
            // included.
            Assert.True(phone.RunUntil(() => Settings.FavoriteWordIds.Count > 1, 10000));
            Assert.Equal(new[] { 0, 102, 101 }, Settings.FavoriteWordIds);

            // A second start on the same data leaves the list as it was, so the restore runs only
            // once.
            phone = Start(phone);
            phone.Settle(1000);
            Assert.Equal(new[] { 0, 102, 101 }, Settings.FavoriteWordIds);
        }

        [Fact]
        public void AnalyticsEventsReachTheVendorsWithTheirNamesAndValues()
        {
            var phone = Start();
            // The word_view event carries the shown word's name as its value.
            Assert.True(phone.RunUntil(() => LogCount(phone, "I/FirebaseAnalytics: event word_view Bundle[{event_name=word_view, event_value=tovel}]") > 0, 5000));
            phone.Execute("tab mainToolbarBottom 2");
            phone.Execute("tap calendar_today_screen_today");
            // A click event with no value sends an empty event_value.
            Assert.Equal(1, LogCount(phone, "I/FirebaseAnalytics: event calendar_today_click Bundle[{event_name=calendar_today_click, event_value=}]"));
            // Amplitude and AppsFlyer each log once in one start.
            Assert.Equal(1, LogCount(phone, "I/Amplitude: registered SplashView"));
            Assert.Equal(1, LogCount(phone, "I/AppsFlyer: "));
        }
    }
}
