/*
 * Exercises the older card screen, its alarm-driven jobs and web API calls on the same simulated
 * phone and shared test server. Helpers block on repository tasks with a ten-second limit, open
 * the card screen by activity name, and imitate a new process by clearing the activity's static
 * view model so that the next start rebuilds it. Tests check the card's text, the progress of its
 * Lottie icons, the jobs fired through alarms, and the repository and web service methods
 * directly. Words added to or removed from the server are put back in finally blocks.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Android.Host;
using Com.Airbnb.Lottie;
using WordOfTheDay.Droid;
using WordOfTheDay.Droid.Core;
using WOTD.Core.Infra.Helpers;
using WOTD.Core.NetStandard.Models;
using Wotd.Shared;
using Xunit;
using static WordOfTheDay.Tests.TestDevice;

namespace WordOfTheDay.Tests
{
    /// <summary>The parts of the first commit that only the card screen (MainActivity), its jobs or nothing yet starts.</summary>
    public class LegacyTests
    {
        static T Wait<T>(Func<Task<T>> work)
        {
            // Runs the work on the thread pool and blocks up to 10 seconds; a timeout fails the
            // test instead of hanging it, and a fault surfaces through Result as an
            // AggregateException.
            var task = Task.Run(work);
            Assert.True(task.Wait(10000), "timed out");
            return task.Result;
        }

        /// <summary>
        /// Creates a repository on each call, so every read sees what is stored at that moment.
        /// </summary>
        static WordRepository Words() => Wait(() => WordRepository.Create(ApplicationOptions.Current));

        /// <summary>Launches the app and waits until its database holds every word released by now.</summary>
        static Phone LaunchWithAllWords()
        {
            var phone = LaunchMain();
            // The target is the number of snapshot words dated up to now; the poll compares the
            // stored open words against it.
            var released = Server.Snapshot().Words.Count(w => w.Date <= DateTime.Now);
            Assert.True(phone.RunUntil(() => Wait(() => Words().GetOpenWordsAsync()).Count == released, 10000));
            return phone;
        }

        /// <summary>
        /// The tests treat progress 1 as an icon's on state and 0 as its off state.
        /// </summary>
        static float Progress(Phone phone, string id) => ((LottieAnimationView)phone.Find(id)).Progress;

        /// <summary>Opens the card screen: on the given device, else on a new one (a new process).</summary>
        static Phone CardScreen(Phone phone = null)
        {
            if (phone == null)
            {
                // The view model must be cleared before the new phone starts the activity, or the
                // old one would be reused.
                NewProcess();
                phone = NewPhone();
            }
            phone.Execute("am start MainActivity");
            // The card counts as ready once its term text is non-empty.
            Assert.True(phone.RunUntil(() => !string.IsNullOrEmpty(Text(phone, "term")), 10000), phone.Screen());
            return phone;
        }

        /// <summary>
        /// Server favourites are keyed by the view model's locale code, a colon, then the word id.
        /// </summary>
        static string FavoriteKey(int id) => $"{MainActivity.MainVm.FilterBy.GetLocale().ToCode()}:{id}";

        [Fact]
        public void CardScreenStartedByNameShowsTodaysCardAndTheLikeTogglesItOnTheServer()
        {
            var phone = CardScreen();
            var word = Server.FindByDate(DateTime.Today);
            var key = FavoriteKey(word.Id);

            // The term is shown with a trailing space.
            Assert.Equal(word.Name + " ", Text(phone, "term"));
            Assert.Equal(word.Description, Text(phone, "primaryDefinition"));
            // The test word's examples split on newlines into exactly the two secondary
            // definitions.
            Assert.Equal(word.Examples.Split('\n'), new[] { Text(phone, "secondaryDefinition1"), Text(phone, "secondaryDefinition2") });
            // The date label is built from the UTC month name and day.
            Assert.Equal($"{DateTime.UtcNow:MMMM} {DateTime.UtcNow.Day}", Text(phone, "todayDate"));

            // A missing key counts as not liked.
            var liked = Server.Favorites.TryGetValue(key, out var on) && on;
            Assert.Equal(liked ? 1f : 0f, Progress(phone, "like"));
            // The first tap flips the starting state and the second restores it, each checked on
            // the server and on the icon.
            foreach (var state in new[] { !liked, liked })
            {
                phone.Execute("tap like");
                Assert.True(phone.RunUntil(() => Server.Favorites[key] == state && Progress(phone, "like") == (state ? 1f : 0f)), phone.Screen());
            }

            // A failed request (the word is gone from the server) leaves the card as it was; the next tap works.
            Server.RemoveWord(word.Id);
            // Crashes are checked while the word is gone; the finally block re-adds it before the
            // next tap.
            try { phone.Execute("tap like"); Assert.Empty(phone.Crashes); }
            finally { Server.AddWord(word); }
            phone.Execute("tap like");
            // One more tap flips from the original state, which shows that the failed tap changed
            // nothing.
            Assert.True(phone.RunUntil(() => Server.Favorites[key] == !liked && Progress(phone, "like") == (liked ? 0f : 1f)), phone.Screen());
        }

        [Fact]
        public void CardScreenRulesMuteSecondaryDefinitionsLikeStateAndThePickedLocale()
        {
            var phone = CardScreen();
            var sound = Settings.IsSoundsTurned;
            phone.Execute("tap muteIcon");
            Assert.Equal(!sound, Settings.IsSoundsTurned);
            // The mute icon's progress is 0 once sounds are on after the toggle, and 1 once they
            // are off.
            Assert.Equal(sound ? 0f : 1f, Progress(phone, "muteIcon"));

            phone.Execute("tap toggleSecondaryDefitions");
            // Hiding removes the first secondary definition and switches the label to Show.
            Assert.Null(phone.Find("secondaryDefinition1"));
            Assert.Equal("Show", Text(phone, "toggleSecondaryDefitions"));
            phone.Execute("tap toggleSecondaryDefitions");
            Assert.NotNull(phone.Find("secondaryDefinition1"));
            Assert.Equal("Hide", Text(phone, "toggleSecondaryDefitions"));

            // A liked card stays liked when a locale pick refills the card from the view model.
            var liked = Progress(phone, "like") == 1f;
            phone.Execute("tap like");
            Assert.True(phone.RunUntil(() => Progress(phone, "like") == (liked ? 0f : 1f)), phone.Screen());
            // Chooses position 2 when the current locale is Ru and 1 otherwise, so the pick always
            // changes the locale; the position is then compared as a Locale value.
            var locale = MainActivity.MainVm.FilterBy.GetLocale() == Locale.Ru ? 2 : 1;
            phone.Execute($"pick filterBySpinner {locale}");
            // The like icon keeps the state the tap gave it.
            Assert.Equal(liked ? 0f : 1f, Progress(phone, "like"));
            var picked = LocaleHelper.GetStoredLocale();
            Assert.Equal((Locale)locale, picked);

            // The spinner's first automatic selection (English) on the next start does not overwrite the pick.
            phone.Execute("back");
            // Reuses the same phone, so the stored locale and the static view model carry over.
            CardScreen(phone);
            Assert.Equal(picked, LocaleHelper.GetStoredLocale());
            Assert.Equal(picked, MainActivity.MainVm.FilterBy.GetLocale());
        }

        /// <summary>The app's process ends: the card screen's view model (a static) goes.</summary>
        static void NewProcess() => typeof(MainActivity).GetField("_mainVm", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);

        [Fact]
        public void CardScreenShowsTheCachedCardWhenTheNetworkHasNone()
        {
            // Leaving, clearing the view model and removing today's word from the server means the
            // restarted card can only come from local storage.
            var phone = CardScreen();
            var word = Server.FindByDate(DateTime.Today);
            phone.Execute("back");
            NewProcess();
            Server.RemoveWord(word.Id);
            try
            {
                CardScreen(phone);
                Assert.Equal(word.Name + " ", Text(phone, "term"));
                Assert.Empty(phone.Crashes);
            }
            finally
            {
                Server.AddWord(word);
            }
        }

        [Fact]
        public void CardScreenSchedulesTheDailyNotificationAndAppsFlyerJobsOnDailyAlarms()
        {
            var phone = LaunchWithAllWords();
            phone.Execute("am start MainActivity");
            // Finds the alarm whose operation names the job class; Single fails if it is missing
            // or scheduled twice.
            Android.App.AlarmManager.Alarm Job(string name) => phone.Alarms.Single(a => a.Operation.ToString().Contains("Jobs." + name));
            // Both jobs repeat once a day, 86,400,000 ms.
            Assert.All(new[] { Job("DailyNotificationJob"), Job("AppsFlyerAttributionJob") },
                a => Assert.Equal(TimeSpan.FromDays(1).TotalMilliseconds, a.IntervalMillis));

            // The recorded run time must fall within a minute after this moment.
            var before = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            phone.FireAlarm(Job("DailyNotificationJob"));
            var word = Server.FindByDate(DateTime.Today);
            // The daily notification uses id 100, with the word's name in its title and its
            // description as text.
            Assert.True(phone.RunUntil(() => phone.Notifications.Any(n => n.Id == 100 && n.Title.Contains(word.Name) && n.Text == word.Description)), phone.Screen());
            Assert.InRange(Settings.LastDailyNotificationDate, before, before + 60);

            // Without an AppsFlyer id the job sends nothing; with one it uploads it.
            var sent = Server.AppsFlyerIds.Count;
            phone.FireAlarm(Job("AppsFlyerAttributionJob"));
            // The short wait gives the job time to act before checking that nothing was sent.
            phone.Execute("wait 500");
            Assert.Equal(sent, Server.AppsFlyerIds.Count);
            // Starting tracking creates the attribution id that the next run uploads.
            Com.Appsflyer.AppsFlyerLib.Instance.StartTracking(phone.Application, "dev-key");
            var uid = AppsFlyerSDK.AppsFlyerLib.Instance.GetAttributionIdFromSharedPreferences().AfUid;
            phone.FireAlarm(Job("AppsFlyerAttributionJob"));
            Assert.True(phone.RunUntil(() => Server.AppsFlyerIds.Contains(uid)));

            // With no word for today stored, the job posts nothing and still records its run.
            phone = ColdPhone();
            before = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            // Job captures the variable phone, so after the reassignment it searches the new
            // phone's alarms, and Start must first schedule them there.
            phone.Run(WordOfTheDay.Droid.Jobs.DailyNotificationJob.Start);
            phone.FireAlarm(Job("DailyNotificationJob"));
            Assert.True(phone.RunUntil(() => Settings.LastDailyNotificationDate >= before));
            Assert.Empty(phone.Notifications);
        }

        [Fact]
        public void SpecialEventsFetchReadsTheServerNamesAndSkipsAKnownHash()
        {
            var phone = NewPhone();
            phone.Boot();
            var events = Wait(() => WebAPIService.Instance.GetSpecialEventsAsync(5));
            // The server holds a single event.
            var first = events.Events.Single();
            Assert.Equal((string)Server.Events[0]["alias"], first.Alias);
            Assert.EndsWith("/images/event-lantern.png", first.EventBgImage);
            Assert.Equal("glowmarch", first.Words[0].Word);
            Assert.Equal("Lantern kit", first.Words[0].Promotion.Name);
            Assert.Equal(Server.EventsHash, events.Hash);

            // With its hash stored, the next fetch returns the same hash and no events.
            Settings.EventsHash = events.Hash;
            var again = Wait(() => WebAPIService.Instance.GetSpecialEventsAsync(5));
            Assert.Null(again.Events);
            Assert.Equal(events.Hash, again.Hash);
        }

        [Fact]
        public void ChallengePicksNineReleasedOneWordNamesWithAGrowingLengthLimit()
        {
            ColdPhone();
            // Without synced words the challenge is empty.
            Assert.Empty(Wait(() => Words().GetChallengeWordsAsync()));

            LaunchWithAllWords();
            var words = Wait(() => Words().GetChallengeWordsAsync());
            // Nine distinct released words, each without hyphens or spaces.
            Assert.Equal(9, words.Select(w => w.Id).Distinct().Count());
            Assert.All(words, w => Assert.True(w.Date <= DateTime.Now && !w.Name.Contains('-') && !w.Name.Contains(' '), w.Name));
            // Length limits grow in bands: the first five names have at most 6 letters, the next
            // two at most 8, and the last two at most 10.
            Assert.All(words.Take(5), w => Assert.InRange(w.Name.Length, 1, 6));
            Assert.All(words.Skip(5).Take(2), w => Assert.InRange(w.Name.Length, 1, 8));
            Assert.All(words.Skip(7), w => Assert.InRange(w.Name.Length, 1, 10));

            var config = Wait(() => WebAPIService.Instance.GetChallengeConfigAsync(DateTime.Today));
            Assert.Equal(9, config.Words.Count);
            // The same date gives the same words under Thai culture.
            InThaiCulture(() => Assert.Equal(config.Words.Select(w => w.Id), Wait(() => WebAPIService.Instance.GetChallengeConfigAsync(DateTime.Today)).Words.Select(w => w.Id)));
            // A date five years back has no challenge, so the call returns null.
            Assert.Null(Wait(() => WebAPIService.Instance.GetChallengeConfigAsync(DateTime.Today.AddYears(-5))));
        }

        [Fact]
        public void VideoWatchedStateLeavesTheLastReleasedVideoUnwatchedUntilMarked()
        {
            // An unreleased video word three days ahead checks that future videos stay unwatched.
            var future = new WordsApi.Word { Id = 990, Date = DateTime.Today.AddDays(3), Name = "soonvid", ClearName = "soonvid", Description = "-", VideoPlaybackType = 1, VideoUrl = "https://www.youtube.com/watch?v=x" };
            Server.AddWord(future);
            try
            {
                var phone = LaunchMain();
                var videos = Server.Snapshot().Words.Where(w => w.VideoPlaybackType != 0).OrderBy(w => w.Date).ToList();
                Assert.True(phone.RunUntil(() => Wait(() => Words().GetVideoWordsAsync()).Count == videos.Count, 10000));
                var local = Wait(() => LocalRepository.Create(ApplicationOptions.Current));
                // Syncing from the word repository writes the video statuses into the local store.
                Wait(async () => { await local.TryToSyncWordsAsync(Words()); return 0; });
                var state = Wait(() => local.GetAllAsync()).ToDictionary(w => w.Id, w => w.VideoStatus);
                var lastReleased = videos.Last(w => w.Date <= DateTime.Today).Id;
                // Expected status is 0 for the last released video and for the future one and 1
                // for each earlier video; videos on days -10, -4 and +3 give 1, 0, 0.
                Assert.Equal(videos.Select(w => w.Id == lastReleased || w.Id == future.Id ? 0 : 1), videos.Select(w => state[w.Id]));
                Assert.True(Settings.VideoWordsConfigured);
                Assert.True(Wait(() => local.CheckNotWatchedVideoAsync()));

                // Marking both sets the released one to watched, but the future one stays 0, so no
                // unwatched video remains.
                Wait(async () => { await local.MarkViewAsync(lastReleased); await local.MarkViewAsync(future.Id); return 0; });
                Assert.Equal(1, Wait(() => local.GetLocalWordAtIdAsync(lastReleased)).VideoStatus);
                Assert.Equal(0, Wait(() => local.GetLocalWordByDateAsync(future.Date)).VideoStatus);
                Assert.False(Wait(() => local.CheckNotWatchedVideoAsync()));
            }
            finally
            {
                // Removes the added future word from the server whether or not the test passed.
                Server.RemoveWord(future.Id);
            }
        }
    }
}
