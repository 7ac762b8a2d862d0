/*
 * Walks the onboarding pager with tap, row, set and pick commands on a phone from StartSetup,
 * checking page titles, saved Settings, scheduled alarms and requested media. The first test takes
 * the plain path through all five pages, closes the purchase page, then relaunches on the same
 * data directory to show that home opens directly. The second reaches the setup view model through
 * Setup and checks each page model against the screen: answer buttons, chip toggles, the voice
 * picker index and Restore finishing onboarding. Both end with AssertMain, which requires today's
 * server word on home and the onboarding flag cleared.
 */
using System;
using System.Linq;
using Android.Host;
using Android.Runtime;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.ViewPager2.Widget;
using Google.Android.Material.Tabs;
using WordOfTheDay.Droid.Core.Mvvm.Views;
using WOTD.Shared.Mvvm.Models.Enums;
using WOTD.Shared.Mvvm.Utils;
using WOTD.Shared.Mvvm.ViewModels;
using WOTD.Shared.Mvvm.ViewModels.Extra.Onboarding;
using Xunit;
using static WordOfTheDay.Tests.TestDevice;
using Settings = Wotd.Shared.Settings;

namespace WordOfTheDay.Tests
{
    public class OnboardingTests
    {
        /// <summary>
        /// Single throws unless the top activity hosts exactly one setup view fragment.
        /// </summary>
        static OnBoardingSetupViewModel Setup(Phone phone) => ((AppCompatActivity)phone.TopActivity).SupportFragmentManager
            .Fragments.OfType<OnBoardingSetupView>().Single().ViewModel;

        static bool Selected(Phone phone, string id) => phone.Find(id).Selected;

        static void AssertMain(Phone phone)
        {
            // Waits for a word to appear before checking it is today's and that the setup's next
            // button is gone.
            Assert.True(phone.RunUntil(() => Text(phone, "text_word") != null, 20000), phone.Screen());
            Assert.Equal(Server.FindByDate(DateTime.Today).Name, Text(phone, "text_word"));
            Assert.Null(phone.Find("next"));
            Assert.False(Settings.NeedsToShowOnBoarding);
        }

        [Fact]
        public void OnboardingWalkSavesTheChoicesAndLandsOnTodaysWordWhichTheNextLaunchOpensDirectly()
        {
            var phone = StartSetup();
            var pager = (ViewPager2)phone.Find("pager");
            // Swiping is off, so pages change only through the action buttons.
            Assert.False(pager.UserInputEnabled);
            Assert.Equal(5, ((TabLayout)phone.Find("tabs")).TabCount);
            // The close button is hidden on the first page.
            Assert.Null(phone.Find("close"));

            phone.Execute("tap yes");
            phone.Execute("tap action");
            Assert.Equal("Your vocabulary", Text(phone, "title"));
            // The vocabulary chips come from the server's init config; row 1 selects the second
            // one.
            var known = Server.InitConfig["OnBoardingKnownWords"].AsArray().Select(n => (string)n).ToList();
            var screen = phone.Execute("row words 1");
            Assert.All(known, w => Assert.Contains(": " + w, screen));
            Assert.Contains(known[1] + " (selected)", screen);

            phone.Execute("tap action");
            Assert.Equal("Daily reminder", Text(phone, "title"));
            phone.Execute("set timePicker 08:30");
            phone.Execute("tap action");
            Assert.Equal((8, 30), (Settings.DailyNotificationHour, Settings.DailyNotificationMinute));
            // Continue saves the picked time and schedules a repeating alarm at that time.
            Assert.Contains(phone.Alarms, a => a.IntervalMillis > 0 && a.When.Hour == 8 && a.When.Minute == 30);

            Assert.Equal("Pronunciation", Text(phone, "title"));
            phone.Execute("pick voicePicker 1");
            phone.Execute("tap animation");
            // The sample request must carry the configured listen word ID and the voice at picker
            // index 1.
            var sample = $"/api/v1/listenword?id={Server.InitConfig["OnBoardingListenWordId"]}&language=en&voice=en-us-male";
            Assert.True(phone.RunUntil(() => phone.Media.Any(m => m.Contains(sample)), 5000),
                string.Join("\n", phone.Media));
            phone.Execute("tap action");
            Assert.Equal("en_us_male", Settings.SoundLanguage);

            Assert.Equal("Go Premium", Text(phone, "title"));
            Assert.NotNull(phone.Find("close"));
            // With nothing bought, Continue keeps the purchase page and onboarding stays pending.
            phone.Execute("tap action");
            Assert.Equal("Go Premium", Text(phone, "title"));
            Assert.True(Settings.NeedsToShowOnBoarding);

            phone.Execute("tap close");
            AssertMain(phone);

            // A new phone on the same data directory must skip onboarding and keep the saved
            // voice.
            var relaunch = NewPhone(phone.DataDir);
            relaunch.Boot();
            relaunch.Launch();
            AssertMain(relaunch);
            Assert.Equal("en_us_male", Settings.SoundLanguage);
        }

        [Fact]
        public void StepRulesAnswerChipsVoiceIndexPageOrderAndFinishingByARestoredPurchase()
        {
            // A Russian voice is stored before setup starts, to test the picker's fallback.
            var phone = StartSetup(() => Settings.SoundLanguage = "ru_ru_male");
            var setup = Setup(phone);
            var tabs = (TabLayout)phone.Find("tabs");
            // This order fixes the SetupModels indices used below: 0 answer, 1 vocabulary, 3
            // voice, 4 purchase.
            Assert.Equal(new[] { typeof(OnBoardingLangViewModel), typeof(OnBoardingVocabularyViewModel), typeof(OnboardingNotificationsViewModel),
                typeof(OnBoardingVoiceViewModel), typeof(PurchaseViewModel) }, setup.SetupModels.Select(m => m.GetType()));

            // The answer: No shows selected until Yes is tapped; each answer selects its own button only.
            var lang = (OnBoardingLangViewModel)setup.SetupModels[0];
            Assert.Equal((false, true), (Selected(phone, "yes"), Selected(phone, "no")));
            phone.Execute("tap yes");
            Assert.Equal((true, false, true), (Selected(phone, "yes"), Selected(phone, "no"), lang.IsLangProficiency));
            phone.Execute("tap no");
            Assert.Equal((false, true, false), (Selected(phone, "yes"), Selected(phone, "no"), lang.IsLangProficiency));
            phone.Execute("tap action");
            // The model's step and the tab position move together.
            Assert.Equal((1, 1), (setup.CurrentSetup, tabs.SelectedTabPosition));

            // A chip toggles on each tap, alone.
            var words = ((OnBoardingVocabularyViewModel)setup.SetupModels[1]).Words.ToList();
            // Trace: row 2 selects the third chip; row 0 then selects the first while the third
            // stays; row 2 again clears it, leaving true, false, false.
            phone.Execute("row words 2");
            Assert.Equal(new[] { false, false, true }, words.Take(3).Select(w => w.Selected));
            Assert.Contains(words[2].Word + " (selected)", phone.Execute("row words 0"));
            Assert.DoesNotContain(words[2].Word + " (selected)", phone.Execute("row words 2"));
            Assert.Equal(new[] { true, false, false }, words.Take(3).Select(w => w.Selected));

            phone.Execute("tap action");
            // Two Continues move from step 1 to step 3.
            phone.Execute("tap action");
            Assert.Equal((3, 3), (setup.CurrentSetup, tabs.SelectedTabPosition));

            // The voice: a stored voice of another language starts the picker on the first voice of the app's
            // language; the picker index and the voice follow each other; the choice is saved on Continue only.
            var voice = (OnBoardingVoiceViewModel)setup.SetupModels[3];
            var picker = (NumberPicker)phone.Find("voicePicker");
            Assert.All(voice.DisplayVoices, v => Assert.StartsWith("en_", v.ToDescription()));
            // Index 0 is FemaleEnUs and the picker's maximum is the last display voice.
            Assert.Equal((Voice.FemaleEnUs, 0, voice.DisplayVoices.Count - 1), (voice.Voice, picker.Value, picker.MaxValue));
            phone.Execute("pick voicePicker 3");
            // Picker index 3 sets FemaleEnGb; setting MaleEnAu on the model moves the picker to 6.
            Assert.Equal(Voice.FemaleEnGb, voice.Voice);
            phone.Run(() => voice.Voice = Voice.MaleEnAu);
            Assert.Equal(6, picker.Value);
            Assert.Equal("ru_ru_male", Settings.SoundLanguage);
            phone.Execute("tap action");
            Assert.Equal(("en_au_male", 4, 4), (Settings.SoundLanguage, setup.CurrentSetup, tabs.SelectedTabPosition));

            // A purchase found by Restore finishes onboarding too.
            XamarinAdaptySDK.CrossAdapty.SetPaidForTest(((PurchaseViewModel)setup.SetupModels[4]).Products[0].Product.Id.ToLower());
            phone.Execute("tap action2");
            AssertMain(phone);
        }
    }
}
