using System;
using Android.App;
using Android.OS;
using WOTD.Core.NetStandard.Models;
using WordOfTheDay.Droid.Core;
using WordOfTheDay.Droid.Jobs;
using WordOfTheDay.Droid.ViewModels;

namespace WordOfTheDay.Droid
{
    /// <summary>
    /// Hosts FragmentMain (today's card) in layout activity_main, schedules the jobs under Jobs/ and
    /// fetches the cards: the cached ones first (the fragment's own cache read is skipped while this
    /// runs), then the network fetch the fragment leaves to its host.
    /// </summary>
    [Activity(Theme = "@style/AppTheme")]
    public class MainActivity : BaseActivity
    {
        static MainViewModel _mainVm;

        /// <summary>
        /// One view model for the process, created on first use.
        /// </summary>
        public static MainViewModel MainVm => _mainVm ??= new MainViewModel();

        protected override int LayoutResource => Resource.Layout.activity_main;

        protected override async void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            if (savedInstanceState == null)
                SupportFragmentManager.BeginTransaction().Replace(Resource.Id.container, new FragmentMain()).Commit();

            DailyNotificationJob.Start();
            AppsFlyerAttributionJob.Start();

            try
            {
                await MainVm.FetchDataAsync(DataFlow.Cache);
                await MainVm.FetchDataAsync(DataFlow.Network);
            }
            catch (Exception e)
            {
                Wotd.Shared.ErrorLog.Log(e);
            }
        }
    }
}
