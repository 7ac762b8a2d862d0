/*
 * Builds the settings screen: it fills in the app version, the daily notification time and the
 * text-to-speech voice, then wires each row to an action. Changing the time opens a
 * TimePickerDialog whose callback saves the hour and minute, reschedules the daily alarm through
 * NotificationScheduler and updates the shown time. Changing the voice opens a single-choice list
 * whose options depend on the app language, and a choice is saved as soon as it is tapped. The
 * rate and feedback rows hand off to other apps through intents. The feedback email body is filled
 * in by ComposeDeviceDescription.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using OS = Android.OS;
using PackageManager = Android.Content.PM.PackageManager;
using Android.Net;
using System.Text;
using Android.Util;
using WordOfTheDay.Droid.Core;
using System.Collections.Generic;
using Wotd.Shared;

namespace WordOfTheDay.Droid.Fragments
{
    public class SettingsFragment : BaseFragment
    {
        public const string TAG = "SettingsFragment";

        TextView _textTime;
        TextView _textVoice;

        const int TIME_DIALOG_ID = 0;

        public SettingsFragment() { }

        public static SettingsFragment NewInstance()
        {
            var fragment = new SettingsFragment();

            return fragment;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.fragment_settings, container, false);

            return view;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            Utils.AnalyticsHelper.ReportEvent("settings", "");

            var versionView = view.FindViewById<TextView>(Resource.Id.settings_app_version);
            var changeTimeView = view.FindViewById<RelativeLayout>(Resource.Id.settings_change_time);
            _textTime = view.FindViewById<TextView>(Resource.Id.settings_time_value);
            var changeSoundLanguageView = view.FindViewById<RelativeLayout>(Resource.Id.settings_change_voice);
            _textVoice = view.FindViewById<TextView>(Resource.Id.settings_voice_value);
            var rateView = view.FindViewById<TextView>(Resource.Id.settings_rate);
            var feedbackView = view.FindViewById<TextView>(Resource.Id.settings_feedback);
            var consentView = view.FindViewById<TextView>(Resource.Id.settings_advertisement);

            // The advertisement row is always hidden on this screen.
            consentView.Visibility = ViewStates.Gone;

            var version = $"{ApplicationOptions.Current.AppVersion} ({ApplicationOptions.Current.AppVersionNumber})";
            versionView.Text = $"{Localization.Get("version")}: {version}";

            // Pads single-digit values with a leading zero: hour 7 and minute 5 show as "07:05",
            // while 14 and 30 stay "14:30".
            var hourString = Settings.DailyNotificationHour.ToString().Length > 1 ? Settings.DailyNotificationHour.ToString() : $"0{Settings.DailyNotificationHour}";
            var minuteString = Settings.DailyNotificationMinute.ToString().Length > 1 ? Settings.DailyNotificationMinute.ToString() : $"0{Settings.DailyNotificationMinute}";
            _textTime.Text = $"{hourString}:{minuteString}";

            //if russian, hide this as the russian TTS voice supports only one accent
            if (ApplicationOptions.Current.Language == WOTD.Shared.Mvvm.Models.Enums.AppLanguage.Russian)
            {
                changeSoundLanguageView.Visibility = ViewStates.Gone;
            }
            else
            {
                changeSoundLanguageView.Visibility = ViewStates.Visible;
                // Settings.SoundLanguage holds a key such as "en_us_male"; the row shows that
                // key's localized title.
                _textVoice.Text = Localization.Get(Settings.SoundLanguage);
            }

            changeTimeView.Click += (sender, e) =>
            {
                Utils.AnalyticsHelper.ReportEvent("change_notification_time", "");
                // The picker opens on the saved hour and minute in 24-hour mode, and the chosen
                // time goes to TimePickerCallback.
                new TimePickerDialog(Activity, TimePickerCallback, Settings.DailyNotificationHour, Settings.DailyNotificationMinute, true).Show();
            };

            changeSoundLanguageView.Click += (sender, e) =>
            {
                Utils.AnalyticsHelper.ReportEvent("change_sound_language", "");
                var builder = new AlertDialog.Builder(Context);
                builder.SetTitle(Resource.String.settings_voice_language_title);

                // The list starts empty, so any language not matched below gets a dialog with no
                // options.
                List<string> languages = new List<string>();
                if (ApplicationOptions.Current.Language == WOTD.Shared.Mvvm.Models.Enums.AppLanguage.English)
                {
                    languages = new List<string> {
                        "en_us_male",
                        "en_us_female",
                        "en_gb_male",
                        "en_gb_female",
                        "en_ca_male",
                        "en_ca_female",
                        "en_au_male",
                        "en_au_female",
                        "en_in_male",
                        "en_in_female" };
                }
                else if (ApplicationOptions.Current.Language == WOTD.Shared.Mvvm.Models.Enums.AppLanguage.Spanish)
                {
                    languages = new List<string> {
                        "es_es_male",
                        "es_es_female",
                        "es_mx_male",
                        "es_mx_female" };
                }
                else if (ApplicationOptions.Current.Language == WOTD.Shared.Mvvm.Models.Enums.AppLanguage.French)
                {
                    languages = new List<string> {
                        "fr_fr_male",
                        "fr_fr_female",
                        "fr_ca_male",
                        "fr_ca_female" };
                }

                // Titles and keys share positions, so the index of a tapped title is also the
                // index of its key in languages.
                var titles = new List<string>(); //get localized titles
                foreach (var language in languages)
                {
                    titles.Add(Localization.Get(language));
                }

                // A saved key that is not in the list gives -1, which opens the list with no
                // option checked.
                int selectedIndex = languages.IndexOf(Settings.SoundLanguage);

                builder.SetSingleChoiceItems(titles.ToArray(), selectedIndex, (sndr, ea) =>
                {
                    // The choice is saved on tap, before any button is pressed. Both OK and Cancel
                    // only close the dialog, so Cancel does not undo the choice.
                    Settings.SoundLanguage = languages[ea.Which];
                    _textVoice.Text = Localization.Get(Settings.SoundLanguage);
                });
                builder.SetPositiveButton("OK", (sndr, ea) => { });
                builder.SetNegativeButton("Cancel", (sndr, ea) => { });

                builder.Create().Show();
            };

            rateView.Click += (sender, e) =>
            {
                Utils.AnalyticsHelper.ReportEvent("rate_click", "");

                // Builds the store page link from the running app's package name.
                var uriAndroid = Android.Net.Uri.Parse("https://play.google.com/store/apps/details?id=" + Activity.PackageName);
                var rateIntent = new Intent(Intent.ActionView, uriAndroid);

                // If no app handles the link, the exception is logged and the tap does nothing
                // else.
                try
                {
                    StartActivity(rateIntent);
                }
                catch (ActivityNotFoundException ex)
                {
                    ErrorLog.Log(ex);
                }
            };

            feedbackView.Click += (sender, e) =>
            {
                Utils.AnalyticsHelper.ReportEvent("feedback_click", "");

                var email = new Intent(Intent.ActionSend);
                // The message/rfc822 type limits the chooser to apps that handle email.
                email.SetType("message/rfc822");
                email.PutExtra(Intent.ExtraEmail, new[] { "support@vocabulary-app.example" });
                email.PutExtra(Intent.ExtraSubject, $"{Localization.Get("word_of_the_day")} support");

                // If gathering device details fails, the body is empty and the email still opens.
                email.PutExtra(Intent.ExtraText, ComposeDeviceDescription());

                StartActivity(Intent.CreateChooser(email, Localization.Get("email_app")));
            };
        }

        void TimePickerCallback(object sender, TimePickerDialog.TimeSetEventArgs e)
        {
            // The new time is saved before scheduling, so the alarm and the shown text both use
            // the stored values.
            Settings.DailyNotificationHour = e.HourOfDay;
            Settings.DailyNotificationMinute = e.Minute;

            // Scheduling replaces the existing daily alarm: NotificationScheduler sets it for
            // today at this time or, if that time has passed, for tomorrow.
            Notifications.NotificationScheduler.ScheduleRepeatingRtcNotification(Context, Settings.DailyNotificationHour, Settings.DailyNotificationMinute);

            // PadLeft gives the same two-digit form as the padding in OnViewCreated; for example,
            // 9:05 becomes "09:05".
            _textTime.Text = $@"{Settings.DailyNotificationHour.ToString().PadLeft(2, '0')}:{Settings.DailyNotificationMinute.ToString().PadLeft(2, '0')}";
        }

        string ComposeDeviceDescription()
        {
            try
            {
                var app = ApplicationOptions.Current;
                var device = Core.Device.Instance;

                var metrics = Resources.DisplayMetrics;
                int width = metrics.WidthPixels;
                int height = metrics.HeightPixels;

                var appVersion = $"{app.AppVersion} ({app.AppVersionNumber})";

                var sb = new StringBuilder();
                // Four empty lines come before the device details, so the email body opens with
                // blank lines above them.
                sb.AppendLine();
                sb.AppendLine();
                sb.AppendLine();
                sb.AppendLine();
                sb.AppendLine($"App: {Localization.Get("word_of_the_day")} v. {appVersion}");
                sb.AppendLine($"Package name: {app.PackageName}");
                sb.AppendLine($"API URL: {app.NewApiUrl}");
                sb.AppendLine($"Device: {Build.Manufacturer} {Build.Model}");
                sb.AppendLine($"OS: Android {Build.VERSION.Release} (API {Build.VERSION.Sdk})");
                sb.AppendLine($"Screen: {width}x{height} px");
                // Reads the push token from the Firebase plugin; any exception thrown while
                // collecting these values is caught below.
                sb.AppendLine($"FCM Token: {Plugin.FirebasePushNotification.CrossFirebasePushNotification.Current.Token}");

                return sb.ToString();
            }
            catch (System.Exception ex)
            {
                // The error is logged and an empty string is returned, so the feedback email still
                // opens without device details.
                ErrorLog.Log(ex);
                return string.Empty;
            }
        }
    }
}
