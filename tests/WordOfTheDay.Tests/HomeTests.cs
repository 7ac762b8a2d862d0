/*
 * Drives the home pager of the app on a simulated phone against a shared test server, and checks
 * what each page shows and what each tap starts. Tests launch through the TestDevice helpers, act
 * through text commands such as swipe and tap, then poll the screen or the view model, since a
 * page's word can arrive later from the database or the server. Tests that change server state
 * (removing a word, enabling the promo, trimming adverts) put it back in finally blocks so later
 * tests see the original data. The last tests call the advert and word repositories directly to
 * check their gates, weights and date rules.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.Host;
using Android.Runtime;
using Android.Widget;
using AndroidX.Fragment.App;
using WordOfTheDay.Droid.Core;
using WordOfTheDay.Droid.Core.Mvvm.Views;
using Wotd.Shared;
using WOTD.Shared.Mvvm.Models.Enums;
using Xunit;
using static WordOfTheDay.Tests.TestDevice;

namespace WordOfTheDay.Tests
{
    public class HomeTests
    {
        static readonly DateTime Today = DateTime.Today;
        /// <summary>
        /// Indexed by a word's WordClass number, so class 1 is shown as "noun"; index 0 is the
        /// empty text expected for a word with no class.
        /// </summary>
        static readonly string[] Classes = { "", "noun", "verb", "adjective", "adverb", "pronoun" };
        /// <summary>
        /// Invariant culture keeps the month abbreviation in English whatever culture the test runs
        /// under, matching the page's date label.
        /// </summary>
        static string Day(DateTime d) => d.ToString("dd MMM yyyy", CultureInfo.InvariantCulture);
        /// <summary>
        /// Read from the app package's CdnURL string resource, so the expected audio and share URLs
        /// follow the app's own configuration.
        /// </summary>
        static string Cdn => AppPackage.Value("string", "CdnURL");

        /// <summary>Launched, with the word list synced (the pager starts at the first word's date).</summary>
        static (Phone, MainScreenView) Synced()
        {
            var phone = LaunchMain();
            // The view is returned with the phone so tests can drive the pager and also read its
            // dates.
            return (phone, MainScreen(phone));
        }

        /// <summary>
        /// StartedIntents is in start order, so the last entry is the one the latest tap fired.
        /// </summary>
        static Intent LastIntent(Phone phone) => phone.StartedIntents.Last();
        static string Extra(Phone phone, string name) => LastIntent(phone).GetStringExtra(name);
        /// <summary>
        /// Offsets count from today: -1 is yesterday and 1 is tomorrow's word, which the server
        /// holds even though the pager shows only a teaser for it.
        /// </summary>
        static WordsApi.Word Word(int days) => Server.FindByDate(Today.AddDays(days));

        /// <summary>Waits for the shown page's word, which comes from the database or the server.</summary>
        static void ShowsWord(Phone phone, string name) => Assert.True(phone.RunUntil(() => Text(phone, "text_word") == name), phone.Screen());

        /// <summary>Swipes, then waits for the page's word (tomorrow shows none).</summary>
        static void Swipe(Phone phone, string way, int times = 1)
        {
            for (int i = 0; i < times; i++) phone.Execute("swipe homeViewPager " + way);
            // The date is read back from the view model rather than computed, so the helper need
            // not know whether a swipe stopped at an end of the pager.
            var date = MainScreen(phone).CurrentWordDate;
            // Only dates up to today wait for a word, since tomorrow's page has none; ?. passes a
            // null name when the server has no word for the date.
            if (date <= Today) ShowsWord(phone, Server.FindByDate(date)?.Name);
        }

        [Fact]
        public void WordPageShowsTheDaysWordAndFetchesADayMissingLocally()
        {
            // Removing the word from six days back before launch keeps it out of the initial sync,
            // and re-adding it afterwards means its page can only be filled by fetching it from
            // the server.
            var missing = Word(-6);
            Server.RemoveWord(missing.Id);
            try
            {
                var (phone, _) = Synced();
                Server.AddWord(missing);
                // Two days back holds a word with an empty transcription; the transcription view
                // must then be absent while the class is still shown.
                Swipe(phone, "right", 2);
                var blank = Word(-2);
                Assert.Equal("", blank.Transcription);
                Assert.Null(phone.Find("text_transcription"));
                Assert.Equal(Classes[blank.WordClass], Text(phone, "text_word_class"));
                // Four more swipes reach six days back, the day missing from the local database.
                Swipe(phone, "right", 4);

                Assert.Equal(missing.Name, Text(phone, "text_word"));
                Assert.Equal(Day(missing.Date), Text(phone, "text_date"));
                // The page frames the transcription with bars and spaces.
                Assert.Equal($"| {missing.Transcription} |", Text(phone, "text_transcription"));
                Assert.Equal(Classes[missing.WordClass], Text(phone, "text_word_class"));
                Assert.Equal(missing.Description, Text(phone, "text_desc"));
                // The page shows the examples without surrounding whitespace, hence the Trim.
                Assert.Equal(missing.Examples.Trim(), Text(phone, "text_examples"));
                Assert.Equal(missing.LikesCount.ToString(), Text(phone, "button_like"));
            }
            finally
            {
                // Re-adding here restores the server word if the test fails before the earlier
                // re-add.
                Server.AddWord(missing);
            }
        }

        [Fact]
        public void SwipingMovesTheCurrentDateUpToTomorrowsTeaser()
        {
            var (phone, _) = Synced();
            // Started again on its data (no data update comes), the spinner goes once the day shows.
            phone.Execute("back");
            // Relaunching on the same data directory reuses the database the first launch filled.
            phone = LaunchMain(phone.DataDir);
            var main = MainScreen(phone);
            Assert.Null(phone.Find("rootProgressBar"));
            Swipe(phone, "right");
            Assert.Equal(Today.AddDays(-1), main.CurrentWordDate);
            Assert.Equal(Word(-1).Name, Text(phone, "text_word"));

            // From yesterday, the first left swipe reaches today, the second reaches tomorrow, and
            // the third cannot go further, so the date stays at tomorrow.
            Swipe(phone, "left", 3);
            Assert.Equal(Today.AddDays(1), main.CurrentWordDate);
            Assert.Equal(Day(Today.AddDays(1)), Text(phone, "text_date"));
            // Tomorrow shows only the teaser container, with no word, like or share controls.
            Assert.NotNull(phone.Find("word_tomorrow_container"));
            Assert.Null(phone.Find("text_word"));
            Assert.Null(phone.Find("button_like"));
            Assert.Null(phone.Find("button_share"));
        }

        [Fact]
        public void SetCurrentDateKeepsToFirstWordDateThroughTomorrow()
        {
            var (phone, main) = Synced();
            var first = main.FirstWordDate;
            // Each pair is a requested date and the date the pager must settle on: a day before
            // the first word and two days ahead both fall back to today, while tomorrow and the
            // first word's date are kept as asked.
            foreach (var (date, shown) in new[] { (first.AddDays(-1), Today), (Today.AddDays(2), Today), (Today.AddDays(1), Today.AddDays(1)), (first, first) })
            {
                // The call runs on the phone's loop, its task is discarded, and Settle lets it
                // complete before the date is checked.
                phone.Run(() => _ = main.SetCurrentDate(date));
                phone.Settle();
                Assert.Equal(shown, main.CurrentWordDate);
            }
            ShowsWord(phone, Server.FindByDate(first).Name);
        }

        [Fact]
        public void TomorrowShowsTheAppPromoWhenTheConfigEnablesIt()
        {
            // Config is the server's live settings object, so the flag is seen at launch; the
            // finally block turns it off again.
            var promo = Server.Config["AppPromo"];
            promo["IsEnabled"] = true;
            try
            {
                var (phone, _) = Synced();
                Swipe(phone, "left");
                // Screen lists views with their image names in brackets; the promo image appears
                // asynchronously, hence the poll.
                Assert.True(phone.RunUntil(() => phone.Screen().Contains("image_app_promo: [promo-x2.png]")), phone.Screen());
                Assert.Equal("", Text(phone, "text_date"));
                phone.Execute("tap image_app_promo");
                // Tapping the promo opens the config's DirectLink.
                Assert.Equal((string)promo["DirectLink"], LastIntent(phone).DataString);
            }
            finally
            {
                promo["IsEnabled"] = false;
            }
        }

        [Fact]
        public void RandomJumpsToAStoredDayAndTheLogoBackToToday()
        {
            var (phone, main) = Synced();
            // Ten tries bound the loop, which ends as soon as the date has left today.
            for (int i = 0; i < 10 && main.CurrentWordDate == Today; i++)
            {
                // The jump waits for the stored words' count; it may land on today again.
                phone.Execute("tap button_random");
                // A 2000 ms timeout is not a failure here; the loop simply taps again.
                phone.RunUntil(() => main.CurrentWordDate != Today, 2000);
            }
            var day = main.CurrentWordDate;
            // Any landing day that moved must be a stored day from the first word's date to
            // yesterday.
            Assert.InRange(day, main.FirstWordDate, Today.AddDays(-1));
            ShowsWord(phone, Server.FindByDate(day).Name);

            phone.Execute("tap logo_app");
            // The logo returns to today at once, without a poll.
            Assert.Equal(Today, main.CurrentWordDate);
            ShowsWord(phone, Word(0).Name);
        }

        [Fact]
        public void ListenStreamsTheServersAudioAndGoogleOpensTheSearch()
        {
            var phone = LaunchMain();
            var word = Word(0);
            // Set before the tap so the URL carries language en and voice en-gb-male; the
            // setting's underscores become hyphens in the voice parameter.
            Settings.SoundLanguage = "en_gb_male";
            phone.Execute("tap image_listen");
            var url = $"{Cdn}/api/v1/listenword?id={word.Id}&language=en&voice=en-gb-male";
            Assert.Equal(url, phone.Media.Last());
            Assert.Contains("I/MediaPlayer: playing " + url, phone.Log);
            // An alpha of 1 on the listen icon is expected while the clip plays.
            Assert.Equal(1f, phone.Find("image_listen").Alpha);

            phone.Execute("tap button_google_link");
            // Only the prefix is checked, since the hl value after it comes from the device
            // language.
            Assert.StartsWith($"https://www.google.com/search?q={word.ClearName}&ie=UTF-8&oe=UTF-8&hl=", LastIntent(phone).DataString);
        }

        [Fact]
        public void VideoPlaysInternalClipsInPlaceAndOpensOthersOnYouTube()
        {
            var phone = LaunchMain();
            Swipe(phone, "right", 4);
            // Its video plays inside (vpt 1); the one 10 days back opens on YouTube (vpt 2).
            Assert.Contains("[https://www.youtube.com/embed/demoClip001?", phone.Execute("tap image_video_preview"));
            // Playing in place replaces the preview, and no intent leaves the app.
            Assert.Null(phone.Find("image_video_preview"));
            Assert.Empty(phone.StartedIntents);

            // Six more swipes reach ten days back.
            Swipe(phone, "right", 6);
            phone.Execute("tap image_video_preview");
            Assert.Equal("https://www.youtube.com/watch?v=demoClip002", LastIntent(phone).DataString);
        }

        [Fact]
        public void LikeTogglesTheFavouriteAndTheServersCount()
        {
            var phone = LaunchMain();
            var word = Word(0);
            phone.Execute("tap button_like");
            // A like fills the icon and raises the shown count by one, both locally in
            // FavoriteWordIds and in the server's LikesCount.
            Assert.True(phone.RunUntil(() => phone.Screen().Contains($"button_like: {word.LikesCount + 1} [ic_like_filled]")), phone.Screen());
            Assert.Contains(word.Id, Settings.FavoriteWordIds);
            Assert.Equal(word.LikesCount + 1, Server.Find(word.Id).LikesCount);

            phone.Execute("tap button_like");
            // A second tap reverses every effect of the first.
            Assert.True(phone.RunUntil(() => phone.Screen().Contains($"button_like: {word.LikesCount} [ic_like_outline]")), phone.Screen());
            Assert.DoesNotContain(word.Id, Settings.FavoriteWordIds);
            Assert.Equal(word.LikesCount, Server.Find(word.Id).LikesCount);
        }

        [Fact]
        public void ShareDialogShowsTheServersImageAndSendsToInstalledApps()
        {
            var phone = LaunchMain();
            var image = $"{Cdn}/api/v1/shareword?id={Word(0).Id}&language=en";
            // Installing two of the three target packages must enable their buttons and leave the
            // third disabled.
            phone.Execute("install com.facebook.katana");
            phone.Execute("install com.twitter.android");
            phone.Execute("tap button_share");
            // Waits until the first button is enabled before reading the dialog.
            Assert.True(phone.RunUntil(() => phone.Find("btnFacebook")?.Enabled == true), phone.Screen());
            Assert.Equal(image, ((ImageView)phone.Find("image")).Drawable.ToString());
            Assert.True(phone.Find("btnTwitter").Enabled);
            Assert.False(phone.Find("btnWhatsapp").Enabled);

            phone.Execute("tap btnFacebook");
            // The first app gets the image URL with a hashtag appended; the second gets a fixed
            // title and text instead.
            Assert.Equal(("com.facebook.katana", image + " #wordwordapp"), (LastIntent(phone).Package, Extra(phone, Intent.ExtraText)));
            phone.Execute("tap btnTwitter");
            Assert.Equal(("com.twitter.android", "https://wordoftheday.example/share", "Do you know what this word means?"),
                (LastIntent(phone).Package, Extra(phone, Intent.ExtraTitle), Extra(phone, Intent.ExtraText)));
            phone.Execute("tap btnAll");
            // The all-apps button wraps the share intent in a chooser whose inner intent carries
            // the bare image URL.
            Assert.Equal(Intent.ActionChooser, LastIntent(phone).Action);
            Assert.Equal(image, ((Intent)LastIntent(phone).Extras.Get(Intent.ExtraIntent)).GetStringExtra(Intent.ExtraText));

            // The third package becomes usable once the dialog is closed and opened again.
            phone.Execute("install com.whatsapp");
            phone.Execute("tap close");
            phone.Execute("tap button_share");
            Assert.True(phone.RunUntil(() => phone.Find("btnWhatsapp")?.Enabled == true), phone.Screen());
            phone.Execute("tap btnWhatsapp");
            Assert.Equal("com.whatsapp", LastIntent(phone).Package);
        }

        /// <summary>Third launch, past onboarding, the server offering only the advert with that id (without its destination
        /// when asked).</summary>
        static Phone LaunchWithOnlyAdvert(int id, bool withoutDestination = false)
        {
            // A copy of the full list lets the finally block restore it in its original order.
            var ads = Server.Ads.ToList();
            // Removes every advert whose id differs; Single then fails if the id is absent or
            // appears twice.
            foreach (var ad in ads.Where(a => (int)a["Id"] != id)) Server.Ads.Remove(ad);
            var only = Server.Ads.Single();
            // ?. keeps a missing destination as null so that the same value is restored later.
            var destination = only["DestinationUrl"]?.GetValue<string>();
            if (withoutDestination) only["DestinationUrl"] = null;
            bool loaded = false;
            EventHandler done = (s, e) => loaded = true;
            // The handler is attached before launch so the event raised during launch is not
            // missed.
            AdvertRepository.SharedRepository.InitCompleted += done;
            try
            {
                var phone = LaunchMain(beforeLaunch: _ =>
                {
                    // Set to 2 before launch, so the launch itself makes it the third, which
                    // passes the launch gate.
                    Settings.LaunchesCount = 2;
                    Settings.NewFeatureScreenPresented = true;
                });
                Assert.True(phone.RunUntil(() => loaded, 20000), phone.Screen());
                // Pages made from here on pick from these adverts.
                Swipe(phone, "right", 3);
                return phone;
            }
            finally
            {
                // Server restoration runs after the phone has loaded its adverts, so this phone
                // keeps the single advert while later tests see the full list.
                AdvertRepository.SharedRepository.InitCompleted -= done;
                only["DestinationUrl"] = destination;
                Server.Ads.Clear();
                foreach (var ad in ads) Server.Ads.Add(ad);
            }
        }

        [Fact]
        public void AdvertButtonOpensTheAppPromoLink()
        {
            // Advert 2 shows as a promo button whose tap opens its link directly, without a
            // dialog.
            var phone = LaunchWithOnlyAdvert(2);
            Assert.Contains("button_advert: [ad-rhyme-button.png]", phone.Screen());
            phone.Execute("tap button_advert");
            Assert.Equal("https://example.org/apps/rhyme-pad", LastIntent(phone).DataString);
            Assert.Empty(phone.Dialogs);

            // With the destination removed, the tap must not crash.
            phone = LaunchWithOnlyAdvert(2, withoutDestination: true);
            phone.Execute("tap button_advert");
            Assert.Empty(phone.Crashes);
        }

        [Fact]
        public void AdvertButtonOpensTheFullScreenAdvertWhoseImageOpensTheDestination()
        {
            // Advert 1 opens a full-screen dialog instead of a link.
            var phone = LaunchWithOnlyAdvert(1);
            Assert.Contains("button_advert: [ad-cards-button.png]", phone.Screen());
            phone.Execute("tap button_advert");
            Assert.True(phone.RunUntil(() => phone.Screen().Contains("image: [ad-cards-full.png]")), phone.Screen());
            // Tapping outside the image closes the dialog and opens nothing.
            phone.Execute("tap main_view");
            Assert.Empty(phone.Dialogs);
            Assert.Empty(phone.StartedIntents);

            phone.Execute("tap button_advert");
            Assert.True(phone.RunUntil(() => phone.Find("image") != null));
            // Tapping the image itself opens the destination and closes the dialog.
            phone.Execute("tap image");
            Assert.Equal("https://example.org/lexicon-cards", LastIntent(phone).DataString);
            Assert.Empty(phone.Dialogs);

            // An advert without a destination: the tap only closes the dialog.
            phone = LaunchWithOnlyAdvert(1, withoutDestination: true);
            phone.Execute("tap button_advert");
            Assert.True(phone.RunUntil(() => phone.Find("image") != null));
            phone.Execute("tap image");
            Assert.Empty(phone.Crashes);
            Assert.Empty(phone.Dialogs);
        }

        [Fact]
        public void FindAdvertIsGatedAndPicksTheRequestedTypesByWeight()
        {
            // Boots without the home screen and starts the advert download directly, waiting for
            // InitCompleted.
            var phone = NewPhone();
            phone.Boot();
            var repo = AdvertRepository.SharedRepository;
            bool loaded = false;
            EventHandler done = (s, e) => loaded = true;
            repo.InitCompleted += done;
            phone.Run(() => repo.DownloadData(Cdn, "test", ApplicationOptions.Current, Device.Instance));
            Assert.True(phone.RunUntil(() => loaded));
            repo.InitCompleted -= done;
            var types = new List<AdvertType> { AdvertType.FullscreenPhoneImage, AdvertType.AppPromo };

            // Each of the first three rows fails one gate (launches not above 2, onboarding
            // pending, feature screen not presented); only the last row passes all three.
            foreach (var (launches, onboarding, presented) in new[] { (2, false, true), (3, true, true), (3, false, false), (3, false, true) })
            {
                Settings.LaunchesCount = launches;
                Settings.NeedsToShowOnBoarding = onboarding;
                Settings.NewFeatureScreenPresented = presented;
                Assert.Equal(presented && !onboarding && launches > 2, repo.FindAdvert(types) != null);
            }
            // AdvertCounter ends at 1: the refused calls leave it unchanged and the one returned
            // advert counts.
            Assert.Equal(1, Settings.AdvertCounter);

            // With weights 2 and 1, about 400 of 600 picks should be fullscreen; 330 to 470 leaves
            // room for randomness.
            var picks = Enumerable.Range(0, 600).Select(_ => repo.FindAdvert(types)).ToList();
            // The 600 further picks each add one, bringing the counter to 601.
            Assert.Equal(601, Settings.AdvertCounter);
            Assert.All(picks, p => Assert.Contains(p.Type, types));
            // The fullscreen advert weighs 2, the promo 1.
            Assert.InRange(picks.Count(p => p.Type == AdvertType.FullscreenPhoneImage), 330, 470);
        }

        [Fact]
        public void RepositoryRefusesTomorrowByDateAndKeepsLikesAtZeroOrMore()
        {
            var phone = NewPhone();
            phone.Boot();
            var repo = Await(phone, () => WordRepository.Create(ApplicationOptions.Current));
            var tomorrow = Word(1);
            // GetAsync returns tomorrow's word with or without the flag, whereas GetByDateAsync
            // below refuses tomorrow and returns null.
            Assert.Equal(tomorrow.Id, Await(phone, () => repo.GetAsync(Today.AddDays(1), true)).Id);
            Assert.Equal(tomorrow.Id, Await(phone, () => repo.GetAsync(Today.AddDays(1))).Id);
            Await(phone, () => repo.GetAsync(Today, true));
            // Thai culture uses a different calendar year by default, so this checks that a lookup
            // by date does not depend on the current culture.
            InThaiCulture(() => Assert.Equal(Word(-1).Id, Await(phone, () => repo.GetAsync(Today.AddDays(-1), true))?.Id));
            Assert.Null(Await(phone, () => repo.GetByDateAsync(Today.AddDays(1))));
            Assert.Equal(Word(0).Id, Await(phone, () => repo.GetByDateAsync(Today)).Id);

            // Lowering tomorrow's likes by one from zero returns 0 and leaves the server at 0, not
            // -1.
            Assert.Equal(0, Await(phone, () => repo.UpdateLikesCount(tomorrow.Id, 0, -1)));
            Assert.Equal(0, Server.Find(tomorrow.Id).LikesCount);
        }
    }
}
