/*
 * Main-screen fragment that keeps the current word, its date and the earliest browsable date.
 * OnViewCreated runs the initial view models, applies the locale, computes FirstWordDate and picks
 * the starting word, either from a "word-id" intent extra or from today's date, before sending
 * installation info. OnResume subscribes to word-list and advert events, which OnPause removes
 * again. It also posts a download of today's word and, at most once per ten minutes, a full
 * download. That full download can trigger a one-time favourites restore. SetCurrentDate is the
 * single path for changing the date: it reloads the word, raises CurrentDateChanged and navigates
 * home when the date really changed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Speech;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Com.Appsflyer;
using Java.Lang;
using Java.Util;
using MvvmCross;
using MvvmCross.Navigation;
using MvvmCross.Presenters.Hints;
using Plugin.FirebasePushNotification;
using Plugin.Settings;
using Plugin.Settings.Abstractions;
using RestSharp.Serialization.Json;
using Uniforms.Amplitude;
using WordOfTheDay.Droid.AdvertisingServices.AdMob.Banners;
using WordOfTheDay.Droid.AdvertisingServices.EventArgs;
using WordOfTheDay.Droid.DownloadServices;
using WordOfTheDay.Droid.Notifications;
using WordOfTheDay.Droid.Utils;
using WOTD.Shared.Mvvm;
using WOTD.Shared.Mvvm.Models.Enums;
using WOTD.Shared.Mvvm.Services.Advertisments.Abstractions.Interfaces;
using WOTD.Shared.Mvvm.ViewModels;
using WOTD.Shared.Mvvm.ViewModels.Base;
using RestClient = RestSharp.RestClient;
using RestRequest = RestSharp.RestRequest;
using RestResponse = RestSharp.RestResponse;
using DataFormat = RestSharp.DataFormat;
using String = System.String;
using Wotd.Shared;
using WOTD.Shared.Mvvm.Services.Abstractions.Interfaces;
using WordOfTheDay.Droid.Core.Mvvm.Views.Base;
using Task = System.Threading.Tasks.Task;

namespace WordOfTheDay.Droid.Core.Mvvm.Views
{

    /// <summary>
    /// Main screen fragment
    /// </summary>
    [Android.Runtime.Register("MainScreenView")]
    public class MainScreenView : BaseMvxFragment<MainScreenViewModel>
    {
        #region Constants

        public const string WORD_DATA_UPDATED_BROADCAST_EVENT = "word-data-updated";
        public const string CURRENT_DATE_CHANGED_BROADCAST_EVENT = "current_date_changed";

        #endregion

        #region Static

        /// <summary>
        /// Static, so every instance and every ShowRandomWord call draw from one generator instead
        /// of creating a fresh one each time.
        /// </summary>
        private static System.Random _rnd = new System.Random();

        #endregion

        #region Avaliable Properties

        /// <summary>
        /// Gets current word
        /// </summary>
        public Word CurrentWord { get; private set; }

        /// <summary>
        /// Gets the first date there are words for
        /// </summary>
        public DateTime FirstWordDate { get; private set; }

        /// <summary>
        /// Gets the currently selected word date
        /// </summary>
        public DateTime CurrentWordDate { get; private set; }

        #endregion

        #region Avaliable Events

        /// <summary>
        /// Word database has been updated
        /// </summary>
        public event EventHandler WordDataUpdated;

        /// <summary>
        /// Fires after the date has been updated
        /// </summary>
        public event EventHandler CurrentDateChanged;

        #endregion

        #region Private Fields

        /// <summary>
        /// Starts at 1970 so the first OnResume always sees more than 600 seconds elapsed and
        /// schedules a full download.
        /// </summary>
        private DateTime _lastFullDataUpdateTime = new DateTime(1970, 1, 1);

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor the Xamarin.Android runtime uses when it wraps an existing Java instance
        /// from its handle.
        /// </summary>
        public MainScreenView(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer)
        {

        }

        /// <summary>
        /// Constructor
        /// </summary>
        public MainScreenView()
        {

        }

        #endregion

        #region Overrides

        #region Overrides: Lifecycle

        /// <summary>
        /// Async void: everything after the first await runs after Android has regained control, so
        /// the current word and date are not yet set when the view first appears.
        /// </summary>
        public async override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // The initial child view models are awaited first, before the locale and word
            // selection that follow.
            await ViewModel.ShowInitialViewModelsCommand.ExecuteAsync();

            // *** рус/eng локализация на устройстве
            Locale locale = ApplicationOptions.Current.Locale;

            // Setting both the JVM default locale and the application resources' configuration
            // makes later resource lookups use the configured language.
            Locale.Default = locale;

            Configuration config = new Configuration();

            config.Locale = locale;

            Activity.ApplicationContext.Resources.UpdateConfiguration(config, null);

            // *** Озвучка определений на eng и rus языке
            Settings.DefaultSoundLanguage = ApplicationOptions.Current.DefaultVoiceLanguage;

            // *** [APPS FLYER]
            AppsFlyerLib.Instance.StartTracking(Activity.Application, ApplicationOptions.Current.AppsFlyerDevKey);

            // *** get minimal date available in database
            var wordsRepo = await WordRepository.Create(ApplicationOptions.Current);
            // FirstWordDate is pushed back to at least seven days before today, so the browsable
            // range always covers the last week.
            FirstWordDate = WithSevenDayFloor(await wordsRepo.GetMinDateAsync());

            // Check intent to see if it deep link (intent extras collection)
            int id = 0;
            // A deep link carries the id as a string extra. For example, "42" gives id 42, while
            // "abc", "0" or "-5" leave id at 0 and fall back to today's word.
            if (Activity.Intent != null && Activity.Intent.Extras != null && Activity.Intent.Extras.ContainsKey("word-id"))
            {
                var passed_id = Activity.Intent.Extras.GetString("word-id", String.Empty);
                Android.Util.Log.Debug("WotD", $"Intent extra! Key: 'word-id'. Value: {passed_id}");

                int idPassed = 0;
                int.TryParse(passed_id, out idPassed);
                if (idPassed > 0)
                    id = idPassed;
            }

            if (id > 0)
                CurrentWord = await wordsRepo.GetAsync(id);

            // *** Check, was there any id passed
            if (CurrentWord == null)
            {
                // Reached both when no id was passed and when the id lookup returned null.
                CurrentWord = await wordsRepo.GetByDateAsync(DateTime.Now.Date);
            }

            // If there is no word for today either, the date still defaults to today and
            // CurrentWord stays null.
            CurrentWordDate = CurrentWord != null ? CurrentWord.Date : DateTime.Now.Date;

            // Today lies within [FirstWordDate, tomorrow] because FirstWordDate is at most seven
            // days back, so the range check in SetCurrentDate passes here.
            await SetCurrentDate(CurrentWordDate);

            // The push token argument is sent empty; only the Firebase registration token is
            // passed.
            await SendAppInstallationInfoToServer(string.Empty, CrossFirebasePushNotification.Current.Token);

        }

        public override void OnResume()
        {
            base.OnResume();

            // Subscribing here and unsubscribing in OnPause keeps the handlers attached only while
            // the fragment is resumed, and stops duplicates building up over repeated resumes.
            WordsList.Instance.DataUpdated += WordsList_DataUpdated;
            if (!ApplicationOptions.Current.IsProVersion)
                AdvertRepository.SharedRepository.InitCompleted += NewAdvertsList_InitCompleted;

            // Posting to a new Handler defers the download until after the current main-thread
            // message; the returned task is not awaited.
            new Handler().Post(() => DownloadTodayWord().Forget());

            // 600 seconds is ten minutes. The timestamp is taken when the download is scheduled,
            // not when it completes, so a failed download also waits ten minutes before the next
            // attempt.
            if ((DateTime.Now - this._lastFullDataUpdateTime).TotalSeconds > 600)
            {
                new Handler().Post(() => DownloadFullDatabase().Forget());
                this._lastFullDataUpdateTime = DateTime.Now;
            }

        }

        public override void OnPause()
        {
            base.OnPause();

            if (!ApplicationOptions.Current.IsProVersion)
                AdvertRepository.SharedRepository.InitCompleted -= NewAdvertsList_InitCompleted;
            WordsList.Instance.DataUpdated -= WordsList_DataUpdated;
        }

        #endregion

        #region Overrides: Creation

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.MainScreenView, container, false);

            return view;
        }
        #endregion

        #region Overrides: Activity Result

        public override void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            // Handles speech recognition results. The first entry of ExtraResults is the
            // recognizer's best match, and it is forwarded to the child fragment tagged
            // "ListFragment".
            if (resultCode == (int)Result.Ok)
            {
                // Populate the wordsList with the String values the recognition engine thought it heard
                IList<string> matches = data.GetStringArrayListExtra(RecognizerIntent.ExtraResults);
                if (matches != null && matches.Count > 0)
                {
                    var listFrag = ChildFragmentManager.FindFragmentByTag("ListFragment") as WordListView;
                    listFrag.SetVoiceSearchResult(matches[0]);
                }
            }

            // The base call runs for every request and result code, after the voice result has
            // been handled.
            base.OnActivityResult(requestCode, resultCode, data);
        }

        #endregion

        #endregion

        #region Avaliable Methods

        /// <summary>
        /// Accepts only dates from FirstWordDate through tomorrow. If today is day 10, day 11 is
        /// accepted while day 12 is ignored silently, with no event and no navigation.
        /// </summary>
        public async Task SetCurrentDate(DateTime date)
        {
            // Make sure we aren't out of range
            DateTime lastPossibleDate = DateTime.Now.AddDays(1).Date;
            if (date.Date > lastPossibleDate || date.Date < this.FirstWordDate)
                return;

            // Check is this a new requested date?
            bool isCurrentDate = this.CurrentWordDate == date.Date;

            this.CurrentWordDate = date.Date;
            var wordsRepo = await WordRepository.Create(ApplicationOptions.Current);
            var newWord = await wordsRepo.GetByDateAsync(CurrentWordDate);

            // Can be null when the repository has no word for that date; CurrentDateChanged still
            // fires.
            this.CurrentWord = newWord;

            CurrentDateChanged?.Invoke(this, System.EventArgs.Empty);

            // Navigation to the home page happens only on a real date change, so re-selecting the
            // same date just refreshes the word.
            if (!isCurrentDate)
                await ShowHomePage();
        }

        public async Task ShowRandomWord()
        {
            var wordsRepo = await WordRepository.Create(ApplicationOptions.Current);
            int count = await wordsRepo.GetCountAsync();
            // Next(0, count) yields 0 to count-1; with count 100, the offset is between day 0 and
            // day 99 after FirstWordDate. If count is 0, it returns 0 and FirstWordDate is chosen.
            // Offsets that land past tomorrow are dropped by SetCurrentDate's range check.
            int random = _rnd.Next(0, count); //get random number between 0 and count
            // Not awaited, so ShowRandomWord completes before the new word is loaded.
            SetCurrentDate(FirstWordDate.AddDays(random)).Forget();
        }

        public void HideKeyboard()
        {
            var imm = (InputMethodManager)Activity.GetSystemService(Context.InputMethodService);
            // With no focused view there is no window token to use, so the keyboard is left as it
            // is.
            if (imm != null && Activity.CurrentFocus != null)
                imm.HideSoftInputFromWindow(Activity.CurrentFocus.WindowToken, 0);
        }

        private Task ShowHomePage()
        {
            // Asks the MvvmCross presenter to switch to the page for HomeViewModel, through the
            // navigation service resolved from the IoC container.
            return Mvx.IoCProvider.Resolve<IMvxNavigationService>().ChangePresentation(new MvxPagePresentationHint(typeof(HomeViewModel)));
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Download today word and put it to database
        /// </summary>
        private async Task DownloadTodayWord()
        {
            var wordsRepo = await WordRepository.Create(ApplicationOptions.Current);
            var word = await wordsRepo.GetAsync(DateTime.Now.Date, true);
            // The completion notification goes out only when a word for today was obtained.
            if (word != null)
            {
                WordsList.Instance.DataUpdateCompletedInvoke(null, System.EventArgs.Empty);
            }

            // Advert data is requested only in the non-pro build, the same condition under which
            // OnResume subscribes to InitCompleted.
            if (!ApplicationOptions.Current.IsProVersion)
                AdvertRepository.SharedRepository.DownloadData(ApplicationOptions.Current.NewApiUrl, Settings.AppInstallationId, ApplicationOptions.Current, Device.Instance);

        }

        /// <summary>
        /// Download full database from server and put it to databse
        /// </summary>
        private async Task DownloadFullDatabase()
        {
            var wordsRepo = await WordRepository.Create(ApplicationOptions.Current);
            await wordsRepo.DownloadAllAsync();

            // The daily notification is rescheduled after each full download, using the hour and
            // minute parts of the configured time.
            NotificationScheduler.ScheduleRepeatingRtcNotification(Activity, ViewModel.Settings.DailyNotificationTime.Hours, ViewModel.Settings.DailyNotificationTime.Minutes);

            // Old favourites are matched against the synced words, so the one-time restore waits
            // for a full sync to have succeeded (it saves the hash).
            if (!string.IsNullOrEmpty(Wotd.Shared.Settings.DatabaseHash))
                await UpdateFavouriteWordsIfNecessary();
        }

        /// <summary>
        /// Words repository's event
        /// </summary>
        private async void WordsList_DataUpdated(object sender, EventArgs e)
        {

            // Raised by WordsList while the fragment is resumed. It recomputes the floored minimum
            // date and raises WordDataUpdated only when FirstWordDate actually moves.
            var wordsRepo = await WordRepository.Create(ApplicationOptions.Current);
            var minDate = WithSevenDayFloor(await wordsRepo.GetMinDateAsync());
            if (minDate.Date == this.FirstWordDate.Date)
                return;

            this.FirstWordDate = minDate;
            WordDataUpdated?.Invoke(this, System.EventArgs.Empty);

        }

        /// <summary>
        /// Returns the earlier of minDate and the date seven days ago. If today is day 10 and
        /// minDate is day 8, the result is day 3; if minDate is day 1, it stays day 1.
        /// </summary>
        private static DateTime WithSevenDayFloor(DateTime minDate)
        {
            if (minDate >= DateTime.Now.AddDays(-7).Date)
                minDate = DateTime.Now.AddDays(-7).Date;
            return minDate;
        }

        private async void NewAdvertsList_InitCompleted(object sndr, System.EventArgs args)
        {
            // No interstitial is shown while the subscription view is being shown, or on the first
            // three launches (counts 0, 1 and 2).
            if (Settings.TryingToShowSubscriptionView)
                return;

            if (ViewModel.Settings.LaunchesCount < 3)
                return;

            // Waits for the startup tracker's task, so an advert cannot appear before startup has
            // finished.
            await Mvx.IoCProvider.Resolve<IStartupTracker>().StartupTask;

            var adService = Mvx.IoCProvider.Resolve<IAdvertService>();
            var showedAd = await adService.TryDisplayInterstitialAsync();

            // A non-null result means an advert was displayed. Every shown advert is tracked
            // generically, and only Facebook and AdMob adverts also get a type-specific event.
            if (showedAd != null)
            {
                await ViewModel.Analytics.TrackAdvertViewAsync(AnalyticSource.ListFragmentAfterHost);
                await ViewModel.Analytics.TrackAppsFlyerAdvertView();
                switch (showedAd.Type)
                {
                    case AdvertType.Facebook:
                        await ViewModel.Analytics.TrackFacebookAdvertView();
                        break;
                    case AdvertType.AdMob:
                        await ViewModel.Analytics.TrackAdMobAdvertView();
                        break;
                }
            }
        }

        #endregion

        private async Task UpdateFavouriteWordsIfNecessary()
        {
            // True means the restore already ran, despite the variable's name; the flag is written
            // in the finally block, so the restore is attempted at most once.
            var needUpdate = CrossSettings.Current.GetValueOrDefault("FavouriteWordsRestored", false);

            if (needUpdate)
                return;

            try
            {

                // The favourites come from the WordsDatabase and are matched to repository words
                // by clearName; names with no match are skipped.
                var db = new WordsDatabase(Activity);
                if (db.DatabaseExists())
                {
                    var favWords = db.GetFavouriteWordNamesAndDates();

                    if (favWords != null && favWords.Any())
                    {
                        var newFavIds = Wotd.Shared.Settings.FavoriteWordIds;

                        var wordsRepo = await WordRepository.Create(ApplicationOptions.Current);
                        foreach (var word in favWords)
                        {
                            var newWord = await wordsRepo.GetAsync(word.clearName);
                            if (newWord != null)
                            {
                                newFavIds.Add(newWord.Id);
                                Wotd.Shared.Log.WriteLine("{0}:'{1}' word restored to favourites.", newWord.Id, newWord.Name);
                            }
                        }
                        // The extended id list is assigned back to the setting after the loop, so
                        // the setting is written once.
                        Wotd.Shared.Settings.FavoriteWordIds = newFavIds;
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Errors are logged and not rethrown, and the finally block still marks the
                // restore as done.
                ErrorLog.Log(ex);
            }
            finally
            {
                CrossSettings.Current.AddOrUpdateValue("FavouriteWordsRestored", true);
            }
        }

        /// <summary>
        /// POSTs a JSON body to /api/v1/saveInstallationInfo under NewApiUrl and logs the elapsed
        /// milliseconds and the outcome. Any exception is logged and swallowed, so callers never
        /// see a failure.
        /// </summary>
        async Task SendAppInstallationInfoToServer(string pushToken, string fibRegistrationToken)
        {
            Stopwatch timer = new Stopwatch();
            timer.Start();

            var client = new RestClient(ApplicationOptions.Current.NewApiUrl);
            string resource = "/api/v1/saveInstallationInfo";
            var request = new RestRequest(resource, RestSharp.Method.POST);
            request.RequestFormat = DataFormat.Json;

            // The installation id fills both KeychainId and DeviceId. DeviceType is "1" for a
            // phone and "2" otherwise, and OperatingSystem is the enum's integer value as a
            // string.
            var model = new SaveInstallationInfoRequest()
            {
                KeychainId = Settings.AppInstallationId,
                DeviceId = Settings.AppInstallationId,
                DeviceToken = pushToken,
                FibToken = fibRegistrationToken,
                AppVersion = ApplicationOptions.Current.AppVersion,
                DeviceType = Device.Instance.IsPhone ? "1" : "2",
                OperatingSystem = ((int)Device.Instance.OperatingSystem).ToString()
            };
            var jsonbody = new JsonSerializer().Serialize(model);
            request.AddParameter("application/json", jsonbody, RestSharp.ParameterType.RequestBody);

            try
            {
                RestSharp.IRestResponse response = await client.ExecuteTaskAsync(request);

                timer.Stop();
                Wotd.Shared.Log.WriteLine(String.Format("---<<<<< {0}ms {1} ", timer.ElapsedMilliseconds, resource));

                // A null response or any status other than 200 OK is logged as an error.
                if (response != null && response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    Wotd.Shared.Log.WriteLine("Sent Installation Info to Server");
                }
                else
                {
                    Wotd.Shared.Log.WriteLine("Error sending Installation Info to Server");
                }
            }
            catch (System.Exception ex)
            {
                Wotd.Shared.Log.WriteLine(ex);
            }
        }
    }

}
