using System;
using Android.App;
using Android.OS;
using WOTD.Core.NetStandard.Models;
using WordOfTheDay.Droid.Core;
using WordOfTheDay.Droid.ViewModels;

namespace WordOfTheDay.Droid
{
    /// <summary>
    /// Hosts FragmentMain (today's card) in layout activity_main and starts the network fetch the
    /// fragment leaves to its host; the fragment itself reads the cache.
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

            try
            {
                await MainVm.FetchDataAsync(DataFlow.Network);
            }
            catch (Exception e)
            {
                Wotd.Shared.ErrorLog.Log(e);
            }
        }
    }
}
