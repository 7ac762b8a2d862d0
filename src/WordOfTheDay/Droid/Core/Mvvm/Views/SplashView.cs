/*
 * A launcher splash activity sets up platform services and the shared app options, then lets the
 * MvvmCross app start run. It copies its own launch extras onto the activity it starts. When the
 * launch intent or a later intent carries the widget key, it waits for startup to finish and then
 * acts on the word list or main screen. The activity's Intent is the shared state: OnNewIntent
 * replaces it, and HandleWidget reads it after its awaits.
 */
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content.PM;
using Android.OS;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Plugin.ResourceLoader;
using Plugin.FirebasePushNotification;
using Uniforms.Amplitude.Droid;
using MvvmCross;
using WOTD.Shared.Mvvm.Services.Abstractions.Interfaces;
using WordOfTheDay.Droid.Widget;
using MvvmCross.Navigation;
using MvvmCross.Presenters.Hints;
using WOTD.Shared.Mvvm.ViewModels;
using Device = WordOfTheDay.Droid.Core.Device;
using Plugin.FirebasePushNotification.Platforms.Android;
using Wotd.Shared;

namespace WordOfTheDay.Droid.Core.Mvvm.Views
{
	[Activity(
		MainLauncher = true,
		NoHistory = true,
		Icon = "@mipmap/ic_launcher",
		ScreenOrientation = ScreenOrientation.Portrait,
		Theme = "@style/AppTheme.Splash")]
	public class SplashView : MvxSplashScreenActivity
	{
		private const string TAG = "WOTD_SPLASH_ACTIVITY";

		public SplashView()
			: base(0)
		{
		}

		/// <summary>
		/// MvvmCross setup in base.OnCreate runs before the platform and shared initializers. A
		/// failure in the try block is written to the console and to ErrorLog, then rethrown, so
		/// the activity still fails to create.
		/// </summary>
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			Xamarin.Essentials.Platform.Init(this, bundle);
			Amplitude.Register(this);

			System.Console.WriteLine("************ SplashActivityBase ACTION Oncreate called");

			try
			{

				// These initializers run in this order: Constants and WordsList read
				// ApplicationOptions.Current, which only exists after
				// ApplicationOptions.Initialize.
				ApplicationOptions.Initialize(this);
				Constants.Initialize(ApplicationOptions.Current);
				Device.Initialize();
				WordsList.Initialize(ApplicationOptions.Current);

				// The launch intent goes to the push plugin only after all the initializers have
				// succeeded.
				FirebasePushNotificationManager.ProcessIntent(this, Intent, true);
			}
			catch (System.Exception ex)
			{
				System.Console.WriteLine("************ SplashActivityBase ACTION exception {0}", ex);
				Wotd.Shared.ErrorLog.Log(ex);
				throw;
			}
		}

		/// <summary>
		/// The widget check runs only after the base app start has completed. A null Intent or null
		/// extras skip it.
		/// </summary>
		protected override async Task RunAppStartAsync(Bundle bundle)
		{
			await base.RunAppStartAsync(bundle);

			if (Intent?.Extras != null && Intent.Extras.ContainsKey(WidgetProvider.WIDGET_KEY))
			{
				HandleWidget();
			}
		}

		// The app start opens HostView from here; the launch extras (a push's word-id) go with it,
		// because MainScreenView reads them from HostView's intent.
		public override void StartActivity(Android.Content.Intent intent, Bundle options)
		{
			base.StartActivity(intent.PutExtras(Intent), options);
		}

		protected override void OnNewIntent(Android.Content.Intent intent)
		{
			base.OnNewIntent(intent);
			// The new intent replaces the old one, so its widget key decides the action here and
			// in HandleWidget.
			Intent = intent;

			if (Intent?.Extras != null && Intent.Extras.ContainsKey(WidgetProvider.WIDGET_KEY))
			{
				HandleWidget();
			}
		}

		/// <summary>
		/// Runs as async void, so OnNewIntent and RunAppStartAsync do not wait for it. It first
		/// awaits the startup task. It then needs the current activity to be a HostView, that
		/// activity to hold a MainScreenView fragment, and that screen to hold a WordListView child
		/// fragment; if any of these is missing, nothing happens.
		/// </summary>
		private async void HandleWidget()
		{
			await Mvx.IoCProvider.Resolve<IStartupTracker>().StartupTask;

			if (Xamarin.Essentials.Platform.CurrentActivity is HostView hostView)
			{
				var fragments = hostView.SupportFragmentManager?.Fragments;

				if ((fragments != null) && fragments.Any())
				{
					var screen = fragments.FirstOrDefault(x => x is MainScreenView) as MainScreenView;

					if (screen != null)
					{
						var wordList = screen.ChildFragmentManager.Fragments.OfType<WordListView>().FirstOrDefault();

						if (wordList != null)
						{
							// Intent is read after the await, so an intent delivered meanwhile
							// through OnNewIntent decides the code. A code other than 10, 20 or 30
							// does nothing.
							int code = Intent.Extras.GetInt(WidgetProvider.WIDGET_KEY);

							switch (code)
							{
								case 10:
									// The words list presentation is awaited before the page is
									// set. SetPageIndex then moves the pager only if the index is
									// in range and differs from the current page.
									await Mvx.IoCProvider.Resolve<IMvxNavigationService>().ChangePresentation(new MvxPagePresentationHint(typeof(WordsListViewModel)));
									wordList.SetPageIndex(1);
									break;
								case 20:
									await Mvx.IoCProvider.Resolve<IMvxNavigationService>().ChangePresentation(new MvxPagePresentationHint(typeof(WordsListViewModel)));
									wordList.SetPageIndex(2);
									break;
								case 30:
									await screen.ShowRandomWord();
									break;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Writes every extra as a quoted "key":"value" pair at Info priority under TAG. Null
		/// extras write nothing.
		/// </summary>
		private void LogIntentExtras(Bundle extras)
		{
			if (extras != null)
			{
				foreach (var key in extras.KeySet())
				{
					Android.Util.Log.WriteLine(Android.Util.LogPriority.Info, TAG, $"\"{key}\":\"{extras.Get(key)}\"");
				}
			}
		}
	}
}
