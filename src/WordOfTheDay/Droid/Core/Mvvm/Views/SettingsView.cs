/*
 * Shows the settings tab. It inflates the settings layout and injects the premium and legal views
 * with Cheeseknife. It binds those views to SettingsViewModel commands and subscription state
 * through one MvvmCross binding set. The other controls are looked up by id and get plain click
 * handlers that read and write ViewModel.Settings directly. The notification-time label is filled
 * when the view is created and rewritten by TimePickerCallback, which also saves the time and
 * reschedules the daily notification. The feedback e-mail carries a device report from
 * ComposeDeviceDescription.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MvvmCross.Commands;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using WordOfTheDay.Droid.Core.Mvvm.Utils.Attributes;
using WordOfTheDay.Droid.Core.Mvvm.Views.Base;
using FFImageLoading.Cross;
using Android.Graphics;
using Android.Net;
using MvvmCross.Binding.BindingContext;
using Wotd.Shared;
using ViewModel = WOTD.Shared.Mvvm.ViewModels;
using AndroidX.Core.Content;
using CheeseBind;
using WOTD.Shared.Mvvm.MvvmCross;
using WOTD.Shared.Mvvm.Models.Enums;
using WOTD.Shared.Mvvm.Utils;
using WordOfTheDay.Droid.Notifications;
using DroidApp = Android.App;
using Localization = Wotd.Shared.Localization;
using WordOfTheDay.Droid.Utils;

namespace WordOfTheDay.Droid.Core.Mvvm.Views
{
    /// <summary>
    /// Registers the class with the Java side of Android under its own name, so Android can create
    /// the fragment.
    /// </summary>
    [Register(nameof(SettingsView))]
    public class SettingsView : BaseMvxTabFragment<ViewModel.SettingsViewModel>
    {
        public const string TAG = "SettingsFragment";
        private const int TIME_DIALOG_ID = 0;

        /// <summary>
        /// _textTime and _textVoice are looked up in OnViewCreated but kept as fields.
        /// TimePickerCallback and the voice dialog's selection handler rewrite their text after
        /// that method has returned.
        /// </summary>
        private TextView _textTime;
        private TextView _textVoice;

        #region UI markup

        /// <summary>
        /// Each field in this region is assigned by Cheeseknife.Bind in OnViewCreated from the view
        /// id named in its attribute, and stays null until that call.
        /// </summary>
        [InjectView("premium")]
        private RelativeLayout _premium;

        [InjectView("premiumText")]
        private TextView _premiumMembership;

        [InjectView("premiumLabel")]
        private TextView _premiumDescription;

        [InjectView("premiumImage")]
        private MvxSvgCachedImageView _premiumImage;

        [InjectView("premiumImageArrow")]
        private MvxSvgCachedImageView _premiumImageArrow;

        [InjectView("premiumImageCheck")]
        private MvxSvgCachedImageView _premiumImageCheck;

        [InjectView("premiumProgress")]
        private ProgressBar _premiumProgress;

        [InjectView("termsOfService")]
        private TextView _termsOfService;

        [InjectView("privacyPolicy")]
        private TextView _privacyPolicy;

        #endregion

        public SettingsView()
        {
        }

        /// <summary>
        /// Factory for the tab fragment; it takes no arguments and sets no argument bundle.
        /// </summary>
        public static SettingsView NewInstance()
        {
            return new SettingsView();
        }

        /// <summary>
        /// Starts from the base presentation attribute for the request and only replaces the tab
        /// icon with the settings drawable.
        /// </summary>
        protected override ExtendedMvxTabLayoutPresentationAttribute GetTabPresentationAttribute(MvvmCross.ViewModels.MvxViewModelRequest request)
        {
            ExtendedMvxTabLayoutPresentationAttribute result = base.GetTabPresentationAttribute(request);
            result.Icon = Resource.Drawable.settings;

            return result;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        /// <summary>
        /// Inflates the settings layout without attaching it to the container; the container only
        /// supplies layout parameters. Binding is left to OnViewCreated.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container,
            Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.settings, container, false);

            return view;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // Must come before any use of the injected fields, because it is what assigns them
            // from this view.
            Cheeseknife.Bind(this, view);

            _premiumMembership.Text = WOTD.Shared.Mvvm.Resources.Localization.Localization.PremiumMembership;

            _premiumImage.ImagePath = "resource://WOTD.Shared.Mvvm.Resources.Raster.Light.premium.png?assembly=WOTD.Shared.Mvvm";
            _premiumImageArrow.ImagePath = "resource://WOTD.Shared.Mvvm.Resources.Raster.Light.arrow.png?assembly=WOTD.Shared.Mvvm";
            _premiumImageCheck.ImagePath = "resource://WOTD.Shared.Mvvm.Resources.Raster.Light.check.png?assembly=WOTD.Shared.Mvvm";

            // SrcAtop keeps the check image's transparency but paints its visible pixels in the
            // green resource color.
            _premiumImageCheck.SetColorFilter(new Color(ContextCompat.GetColor(Context, Resource.Color.green)), PorterDuff.Mode.SrcAtop);

            // The bindings added to this set take effect only when Apply is called below.
            var set = this.CreateBindingSet<SettingsView, ViewModel.SettingsViewModel>();

            // The description label and the check image show only while a subscription is active.
            // The label text is the purchased product title, or empty when that path cannot be
            // resolved.
            set.Bind(_premiumDescription).For(v => v.BindVisible()).To(vm => vm.Settings.HasActiveSubscription);
            set.Bind(_premiumDescription).To(vm => vm.Settings.PurchasedProductTitle).WithFallback(string.Empty);
            set.Bind(_premiumImageCheck).For(v => v.BindVisible()).To(vm => vm.Settings.HasActiveSubscription);

            set.Bind(_premium).For(v => v.BindClick()).To(vm => vm.PremiumMembershipCommand);

            // The progress bar follows the command's Busy flag: true maps to Visible and false to
            // Gone, so the hidden bar takes no layout space.
            set.Bind(_premiumProgress).For(v => v.Visibility)
                .To(vm => vm.PremiumMembershipCommand.Busy)
                .WithInlineConversion(busy => busy ? ViewStates.Visible : ViewStates.Gone);

            // ToLocalized fills the text from the localization key, and the click binding runs the
            // matching command.
            set.Bind(_termsOfService).ToLocalized("TermsOfService");
            set.Bind(_termsOfService).For(v => v.BindClick()).To(vm => vm.TermsOfServiceCommand);

            set.Bind(_privacyPolicy).ToLocalized("PrivacyPolicy");
            set.Bind(_privacyPolicy).For(v => v.BindClick()).To(vm => vm.PrivacyPolicyCommand);

            set.Apply();

            AnalyticsHelper.ReportEvent("settings", string.Empty);

            // These controls have no injected fields, so they are fetched by resource id from the
            // inflated view.
            TextView textVersion = view.FindViewById<TextView>(Resource.Id.textLabelVersion);

            RelativeLayout buttonTime = view.FindViewById<RelativeLayout>(Resource.Id.buttonChangeTime);
            _textTime = view.FindViewById<TextView>(Resource.Id.textLabelTime);

            RelativeLayout buttonVoice = view.FindViewById<RelativeLayout>(Resource.Id.buttonChangeVoice);
            _textVoice = view.FindViewById<TextView>(Resource.Id.textLabelVoice);

            TextView btnRate = view.FindViewById<TextView>(Resource.Id.buttonRate);
            TextView btnEmailFeedback = view.FindViewById<TextView>(Resource.Id.buttonContact);

            view.FindViewById<TextView>(Resource.Id.buttonShare).Visibility = ViewStates.Gone;
            // For example, version 2.1 with build number 45 gives "2.1 (45)", shown after the
            // localized word for version.
            string version = String.Format("{0} ({1})", ApplicationOptions.Current.AppVersion, ApplicationOptions.Current.AppVersionNumber);
            textVersion.Text = string.Format("{0}: {1}", Localization.Get("version"), version);

            // The hour and minute are read once, when the view is created, for the label; the time
            // picker starts at the time saved when it opens.
            int hours = ViewModel.Settings.DailyNotificationTime.Hours;
            int minutes = ViewModel.Settings.DailyNotificationTime.Minutes;

            // A leading zero is added by string length: 7 becomes "07" and 15 stays "15". So hour
            // 9 and minute 5 give "09:05".
            string hoursString = hours.ToString().Length > 1 ? hours.ToString() : $"0{hours}";
            string minutesString = minutes.ToString().Length > 1 ? minutes.ToString() : $"0{minutes}";

            _textTime.Text = $"{hoursString}:{minutesString}";
            // The voice label shows the localized text whose key is the current voice's
            // description.
            buttonVoice.Visibility = ViewStates.Visible;
            _textVoice.Text = ViewModel.Localization[ViewModel.Settings.PronunciationVoice.ToDescription()];

            // The analytics call records the time before any change. The picker opens in 24-hour
            // mode (last argument true), starts at the saved time, and reports the chosen time to
            // TimePickerCallback.
            buttonTime.Click += delegate
            {
               AnalyticsHelper.ReportEvent("change_notification_time", string.Empty);
               ViewModel.Analytics.TrackNotificationTimeChangeAsync(ViewModel.Settings.DailyNotificationTime);
               new DroidApp.TimePickerDialog(Activity, Resource.Style.DialogTheme, TimePickerCallback, ViewModel.Settings.DailyNotificationTime.Hours, ViewModel.Settings.DailyNotificationTime.Minutes, true).Show();
            };

            // Builds a single-choice dialog of voices for the app language. Tapping an item saves
            // it at once, so both buttons only close the dialog.
            buttonVoice.Click += delegate
            {
                AnalyticsHelper.ReportEvent("change_sound_language", string.Empty);
                ViewModel.Analytics.TrackVoiceChangeAsync(ViewModel.Settings.PronunciationVoice);
                DroidApp.AlertDialog.Builder alert = new DroidApp.AlertDialog.Builder(Context);
                alert.SetTitle(Resource.String.sound_title);

                // The voice keys depend on the app language. For any language not listed here the
                // list stays empty and the dialog shows no items.
                List<string> languages = new List<string>();

                if (ApplicationOptions.Current.Language == AppLanguage.English)
                {
                    languages = new List<string> { "en_us_male",
                                                   "en_us_female",
                                                   "en_gb_male",
                                                   "en_gb_female",
                                                   "en_ca_male",
                                                   "en_ca_female",
                                                   "en_au_male",
                                                   "en_au_female",
                                                   "en_in_male",
                                                   "en_in_female"
                                                 };
                }
                else if (ApplicationOptions.Current.Language == AppLanguage.Spanish)
                {
                    languages = new List<string> { "es_es_male",
                                                   "es_es_female",
                                                   "es_mx_male",
                                                   "es_mx_female"
                                                 };
                }
                else if (ApplicationOptions.Current.Language == AppLanguage.French)
                {
                    languages = new List<string> { "fr_fr_male",
                                                   "fr_fr_female",
                                                   "fr_ca_male",
                                                   "fr_ca_female"
                                                 };
                }
                else if (ApplicationOptions.Current.Language == AppLanguage.Russian)
                {
                    languages = new List<string> { "ru_ru_male",
                                                   "ru_ru_female",
                                                 };
                }
				else if (ApplicationOptions.Current.Language == AppLanguage.Portuguese)
                {
                    languages = new List<string> { "pt_br_male",
                                                   "pt_br_female",
                                                   "pt_pt_female"
                                                 };
                }


                // Each key is shown by its localized name, so position i in voices matches
                // position i in languages.
                List<string> voices = new List<string>();
                foreach (string language in languages)
                {
                    voices.Add(Localization.Get(language));
                }

                // The current voice is checked by finding its description among the keys. IndexOf
                // gives -1 when it is absent, which leaves no item checked.
                int checkedItem = languages.IndexOf(ViewModel.Settings.PronunciationVoice.ToDescription());
                alert.SetSingleChoiceItems(voices.ToArray(), checkedItem,
                    (sndr, ea) =>
                    {
                        // The tapped position is mapped back to a key, and the Voice value whose
                        // description equals that key is chosen. FirstOrDefault yields the enum's
                        // default value if none matches.
                        ViewModel.Settings.PronunciationVoice = Enum.GetValues(typeof(Voice)).Cast<Voice>().FirstOrDefault(
                            x => x.ToDescription() == languages[ea.Which]
                        );

                    _textVoice.Text = ViewModel.Localization[ViewModel.Settings.PronunciationVoice.ToDescription()];
                    });

                alert.SetPositiveButton("OK", (sndr, ea) => { });

                alert.SetNegativeButton("Cancel", (sndr, ea) => { });

                alert.Create().Show();
            };

            btnRate.Click += delegate
            {
                AnalyticsHelper.ReportEvent("rate_click", string.Empty);

                // The navigation service is resolved from the IoC container on each click. The
                // null-conditional call skips navigation if the result is null.
                var navigationService = MvvmCross.Mvx.IoCProvider.Resolve<MvvmCross.Navigation.IMvxNavigationService>();
                navigationService?.Navigate<ViewModel.RateAppViewModel>();
            };

            btnEmailFeedback.Click += delegate
            {
                AnalyticsHelper.ReportEvent("feedback_click", string.Empty);

                // The message/rfc822 type marks the intent as an e-mail, so the chooser offers
                // mail apps. The body is the device report.
                Intent msgIntent = new Intent(Intent.ActionSend);
                msgIntent.SetType("message/rfc822");
                msgIntent.PutExtra(Intent.ExtraEmail, new string[] { "info@support-desk.example" });
                msgIntent.PutExtra(Intent.ExtraSubject, string.Format("{0} support", Localization.Get("word_of_the_day")));
                msgIntent.PutExtra(Intent.ExtraText, ComposeDeviceDescription());

                StartActivity(Intent.CreateChooser(msgIntent, Localization.Get("email_app")));
            };
        }

        /// <summary>
        /// Runs when the user confirms the picker. It saves the time as hours plus minutes (7 and
        /// 30 give 07:30:00) and reschedules the repeating notification for that hour and minute.
        /// It then rewrites the label with PadLeft, in the same "HH:mm" form as OnViewCreated.
        /// </summary>
        private void TimePickerCallback(object sender, DroidApp.TimePickerDialog.TimeSetEventArgs e)
        {
            ViewModel.Settings.DailyNotificationTime = TimeSpan.FromHours(e.HourOfDay) + TimeSpan.FromMinutes(e.Minute);

            NotificationScheduler.ScheduleRepeatingRtcNotification(Context, e.HourOfDay, e.Minute);

            string time = string.Format("{0}:{1}", e.HourOfDay.ToString().PadLeft(2, '0'), e.Minute.ToString().PadLeft(2, '0'));
            _textTime.Text = time;
        }

        /// <summary>
        /// Builds a plain-text report for the feedback e-mail: app name and version, package, API
        /// URL, device, OS release and API level, screen size, push token and user id. Four empty
        /// lines come first, leaving room above the report. Any exception is logged and an empty
        /// string returned, so the e-mail still opens.
        /// </summary>
        private string ComposeDeviceDescription()
        {
            try
            {
                ApplicationOptions options = ApplicationOptions.Current;
                Core.Device device = Core.Device.Instance;

                // DisplayMetrics gives the current display size in physical pixels.
                var metrics = Resources.DisplayMetrics;
                int widthInPixels = metrics.WidthPixels;
                int heightInPixels = metrics.HeightPixels;

                string version = String.Format("{0} ({1})", options.AppVersion, options.AppVersionNumber);

                StringBuilder stringBuilder = new StringBuilder();
                stringBuilder.AppendLine();
                stringBuilder.AppendLine();
                stringBuilder.AppendLine();
                stringBuilder.AppendLine();
                stringBuilder.AppendLine("App: " + Localization.Get("word_of_the_day") + " v. " + version);
                stringBuilder.AppendLine("Package name: " + options.PackageName);
                stringBuilder.AppendLine("API URL: " + options.NewApiUrl);
                stringBuilder.AppendLine("Device: " + Android.OS.Build.Manufacturer + " " + Android.OS.Build.Model);
                stringBuilder.AppendLine("OS: Android " + Android.OS.Build.VERSION.Release + " (API " + Android.OS.Build.VERSION.Sdk + ")");
                stringBuilder.AppendLine(string.Format("Screen: {0}x{1} px", widthInPixels, heightInPixels));
                stringBuilder.AppendLine("FCM Token: " + Plugin.FirebasePushNotification.CrossFirebasePushNotification.Current.Token);
                stringBuilder.AppendLine("User Id: " + ViewModel.Settings.UserId);

                return stringBuilder.ToString();
            }
            catch (Exception exp)
            {
                Wotd.Shared.ErrorLog.Log(exp);

                return string.Empty;
            }
        }
    }
}
