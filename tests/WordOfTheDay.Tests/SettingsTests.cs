/*
 * Opens the Settings tab of an app from LaunchMain, or walks the onboarding from StartSetup, and
 * checks what each control produces: labels, dialogs, started intents, scheduled alarms, media
 * requests and purchase log lines. Purchases are expected to log as cancelled and restores to find
 * no access unless SetPaidForTest marks a product paid before launch. Tests change shared Settings
 * and ApplicationOptions values; only the language theory restores what it changed, in a finally
 * block.
 */
using System;
using System.Linq;
using Android.Content;
using Android.Host;
using WordOfTheDay.Droid.Core;
using WordOfTheDay.Droid.Core.Mvvm.ViewComponents;
using WOTD.Shared.Mvvm.Models.Enums;
using XamarinAdaptySDK;
using Xunit;
using static WordOfTheDay.Tests.TestDevice;
using Settings = Wotd.Shared.Settings;

namespace WordOfTheDay.Tests
{
    /// <summary>The Settings tab, its dialogs, the purchase panel and the trial offer, on a launched app.</summary>
    public class SettingsTests
    {
        /// <summary>
        /// Launches when no phone is given; the version label being found confirms the Settings
        /// page is showing.
        /// </summary>
        static Phone OpenSettings(Phone phone = null)
        {
            phone ??= LaunchMain();
            phone.Execute("tab mainToolbarBottom 3");
            Assert.NotNull(phone.Find("textLabelVersion"));
            return phone;
        }

        /// <summary>
        /// Counts dump lines starting with "item ", the entries of the open choice dialog.
        /// </summary>
        static int DialogItems(Phone phone) => phone.Screen().Split('\n').Count(l => l.TrimStart().StartsWith("item "));

        [Fact]
        public void SettingsShowVersionTimeVoiceAndAnUnpaidPremiumRow()
        {
            var phone = OpenSettings();

            Assert.Equal("Version: 4.1.0 (410)", Text(phone, "textLabelVersion"));
            // A fresh install shows 11:00 and the US female voice.
            Assert.Equal("11:00", Text(phone, "textLabelTime"));
            Assert.Equal("American English, female", Text(phone, "textLabelVoice"));
            Assert.Equal("Premium membership", Text(phone, "premiumText"));
            // An unpaid profile shows no check mark, no plan label and no share button.
            Assert.Null(phone.Find("premiumImageCheck"));
            Assert.Null(phone.Find("premiumLabel"));
            Assert.Null(phone.Find("buttonShare"));
        }

        [Fact]
        public void PremiumRowOpensThePurchaseScreen()
        {
            var phone = OpenSettings();

            phone.Execute("tap premium");

            Assert.Equal("Go Premium", Text(phone, "title"));
            Assert.NotNull(phone.Find("close"));
            Assert.Null(phone.Find("premiumProgress"));
        }

        [Fact]
        public void APaidProfileShowsOnThePremiumRowAndRestoreClosesThePurchaseScreen()
        {
            // The product is marked paid before launch, so the row shows the plan as soon as it
            // opens.
            var phone = LaunchMain(beforeLaunch: _ => CrossAdapty.SetPaidForTest("premium.month"));
            OpenSettings(phone);

            Assert.NotNull(phone.Find("premiumImageCheck"));
            Assert.Equal("1 month", Text(phone, "premiumLabel"));

            phone.Execute("tap premium");
            phone.Execute("tap action2");

            // Restore with active access logs it and closes the purchase screen.
            Assert.True(LogCount(phone, "restore: active access") > 0);
            Assert.Null(phone.Find("title"));
        }

        [Fact]
        public void ChangingTheTimeSavesItAndReschedulesTheOneDailyAlarm()
        {
            var phone = OpenSettings();
            // Two minutes back, so this time has already passed today and the alarm must move to
            // the next occurrence that NextDaily gives.
            var past = DateTime.Now.AddMinutes(-2);

            foreach (var (h, m) in new[] { (21, 30), (past.Hour, past.Minute) })
            {
                phone.Execute("tap buttonChangeTime");
                phone.Execute($"time {h:00}:{m:00}");

                Assert.Equal($"{h:00}:{m:00}", Text(phone, "textLabelTime"));
                Assert.Equal((h, m), (Settings.DailyNotificationHour, Settings.DailyNotificationMinute));
                // Single after each change: rescheduling replaces the alarm instead of adding
                // another, and it repeats daily through the notification receiver.
                var alarm = Assert.Single(phone.Alarms);
                Assert.Equal(NextDaily(h, m), alarm.When);
                Assert.Equal(TimeSpan.FromDays(1), TimeSpan.FromMilliseconds(alarm.IntervalMillis));
                Assert.Contains("NotificationAlarmReceiver", alarm.Operation.ToString());
            }
        }

        [Fact]
        public void APickedVoiceIsSavedAndHomesListenUsesIt()
        {
            var phone = OpenSettings();

            phone.Execute("tap buttonChangeVoice");
            // The default language offers ten voices; item 2 is the British male voice.
            Assert.Equal(10, DialogItems(phone));
            phone.Execute("item 2");
            phone.Execute("ok");

            Assert.Equal("British English, male", Text(phone, "textLabelVoice"));
            Assert.Equal("en_gb_male", Settings.SoundLanguage);
            phone.Execute("tab mainToolbarBottom 0");
            phone.Execute("tap image_listen");
            // The home listen request must carry the newly saved voice.
            Assert.Contains("voice=en-gb-male", phone.Media.Last());
        }

        [Theory]
        [InlineData(AppLanguage.Spanish, 4, "Spanish (Spain), male", "es_es_male")]
        [InlineData(AppLanguage.Russian, 2, "Russian, male", "ru_ru_male")]
        [InlineData(AppLanguage.Portuguese, 3, "Portuguese (Brazil), male", "pt_br_male")]
        [InlineData((AppLanguage)9, 0, null, null)]
        public void TheVoiceListFollowsTheAppLanguage(AppLanguage language, int count, string first, string saved)
        {
            var phone = OpenSettings();
            var was = ApplicationOptions.Current.Language;
            var before = Settings.SoundLanguage;
            // The language is changed on shared options, so the finally block puts it back for
            // other tests.
            ApplicationOptions.Current.Language = language;
            try
            {
                phone.Execute("tap buttonChangeVoice");
                Assert.Equal(count, DialogItems(phone));
                // An out-of-range language lists no voices, so nothing can be picked.
                if (count > 0)
                {
                    Assert.Contains("item 0:" + (first == "" ? "" : " " + first), phone.Screen());
                    phone.Execute("item 0");
                }
                // When nothing is picked the stored voice stays as it was.
                Assert.Equal(saved ?? before, Settings.SoundLanguage);
            }
            finally { ApplicationOptions.Current.Language = was; }
        }

        [Fact]
        public void RateDialogLoveItThenRateOpensTheStorePageNotNowClosesNeedsWorkMailsSupport()
        {
            var phone = OpenSettings();

            phone.Execute("tap buttonRate");
            Assert.Equal("Enjoying Word of the Day?", Text(phone, "title1"));
            // action2 opens the second dialog; action3 opens the store page.
            phone.Execute("tap action2");
            Assert.Equal("Glad you like it!", Text(phone, "title2"));
            phone.Execute("tap action3");

            Assert.Null(phone.Find("dialog2"));
            var store = Assert.Single(phone.StartedIntents);
            Assert.Equal(Intent.ActionView, store.Action);
            // The store page comes from a freshly built AppConfig's StoreUrl.
            Assert.Equal(new Droid.Core.Mvvm.Models.AppConfig().StoreUrl, store.DataString);

            phone.Execute("tap buttonRate");
            phone.Execute("tap action2");
            // action4 closes the second dialog without starting another intent.
            phone.Execute("tap action4");
            Assert.Null(phone.Find("dialog2"));
            Assert.Single(phone.StartedIntents);

            phone.Execute("tap buttonRate");
            // action1 closes the first dialog and starts a chooser wrapping a mail to support.
            phone.Execute("tap action1");
            Assert.Null(phone.Find("dialog1"));
            var mail = (Intent)phone.StartedIntents.Last().Extras.Get(Intent.ExtraIntent);
            Assert.Equal(new[] { Wotd.Shared.Constants.SupportEmail }, mail.GetStringArrayExtra(Intent.ExtraEmail));
        }

        [Fact]
        public void ContactSendsTheSupportMailWithTheDeviceDetails()
        {
            var phone = OpenSettings();

            phone.Execute("tap buttonContact");

            var chooser = Assert.Single(phone.StartedIntents);
            Assert.Equal(Intent.ActionChooser, chooser.Action);
            // The mail intent sits inside the chooser under ExtraIntent.
            var mail = (Intent)chooser.Extras.Get(Intent.ExtraIntent);
            Assert.Equal(Intent.ActionSend, mail.Action);
            Assert.Equal(new[] { "info@support-desk.example" }, mail.GetStringArrayExtra(Intent.ExtraEmail));
            Assert.Equal("Word of the Day support", mail.GetStringExtra(Intent.ExtraSubject));
            var body = mail.GetStringExtra(Intent.ExtraText);
            // Two line breaks come before the device details in the body.
            Assert.StartsWith(Environment.NewLine + Environment.NewLine, body);
            Assert.Contains("App: Word of the Day v. 4.1.0 (410)", body);
            Assert.Contains("User Id: " + Settings.AppInstallationId, body);
        }

        [Fact]
        public void TermsOfServiceAndPrivacyPolicyOpenTheirPages()
        {
            var phone = OpenSettings();

            phone.Execute("tap termsOfService");
            phone.Execute("tap privacyPolicy");

            Assert.Equal(new[] { "https://www.vocab-service.example/terms", "https://www.vocab-service.example/privacy" },
                phone.StartedIntents.Where(i => i.Action == Intent.ActionView).Select(i => i.DataString));
        }

        [Fact]
        public void SubscribeAndRestoreOnThePurchaseScreenEndUnpaid()
        {
            var phone = OpenSettings();
            phone.Execute("tap premium");
            // The flag is set while the purchase screen shows and cleared when it closes.
            Assert.True(Settings.TryingToShowSubscriptionView);
            Assert.Null(phone.Find("offerTimer"));

            phone.Execute("tap productView1");
            // Selecting a product deselects the others and shows its price line.
            Assert.True(phone.Find("productView1").Selected);
            Assert.False(phone.Find("productView2").Selected);
            Assert.Equal("1 week for $1.99", Text(phone, "priceDescription"));

            phone.Execute("tap action");
            // The purchase is cancelled and restore finds nothing, so the screen stays open.
            Assert.True(LogCount(phone, "purchase premium.week: cancelled") > 0);
            phone.Execute("tap action2");
            Assert.True(LogCount(phone, "restore: no active access") > 0);
            Assert.Equal("Go Premium", Text(phone, "title"));

            phone.Execute("tap close");
            Assert.Null(phone.Find("title"));
            Assert.False(Settings.TryingToShowSubscriptionView);
            Assert.Null(phone.Find("premiumImageCheck"));
        }

        [Fact]
        public void TheWelcomeOfferCountsDownWhileItsTimeLiesAhead()
        {
            var phone = OpenSettings();
            // Set after launch but before the purchase screen opens, two hours ahead.
            Settings.WelcomeOfferTime = DateTime.Now.AddHours(2);

            phone.Execute("tap premium");

            Assert.Equal("Offer ends in", Text(phone, "offerEnds"));
            var shown = Text(phone, "offerTimer");
            // A few moments pass before reading, so the timer shows under two hours, and it must
            // tick within five seconds.
            Assert.StartsWith("01:59:", shown);
            Assert.True(((ProductView)phone.Find("productView3")).Discount);
            Assert.True(phone.RunUntil(() => Text(phone, "offerTimer") != shown, 5000));
        }

        [Fact]
        public void OnboardingEndsOnThePurchasePageThenOffersTheTrialBothUnpaid()
        {
            var phone = StartSetup();
            // Yes, then four Continues, reach the fifth page, where the yearly product is
            // preselected.
            foreach (var step in new[] { "tap yes", "tap action", "tap action", "tap action", "tap action" })
                phone.Execute(step);
            Assert.Equal("Go Premium", Text(phone, "title"));
            Assert.NotNull(phone.Find("productView3"));
            Assert.Equal("12 months for $19.99", Text(phone, "priceDescription"));
            phone.Execute("tap action");
            Assert.True(LogCount(phone, "purchase premium.year: cancelled") > 0);
            Assert.Equal("Go Premium", Text(phone, "title"));

            // Closing the purchase page during onboarding shows the trial offer instead of home.
            phone.Execute("tap close");
            Assert.Equal("Try Premium free", Text(phone, "title1"));
            Assert.Equal("Free for 7 days, then $19.99 for 12 months", Text(phone, "priceDescription"));
            phone.Execute("tap action");
            phone.Execute("tap action2");
            // The trial's purchase is the second cancelled yearly purchase, and a failed restore
            // leaves the offer open.
            Assert.Equal(2, LogCount(phone, "purchase premium.year: cancelled"));
            Assert.True(LogCount(phone, "restore: no active access") > 0);
            Assert.NotNull(phone.Find("title1"));

            phone.Execute("tap close");
            // Closing the offer finishes onboarding and shows a word on home.
            Assert.Null(phone.Find("title1"));
            Assert.True(phone.RunUntil(() => Text(phone, "text_word") != null), phone.Screen());
        }
    }
}
