/*
 * Android activity that hosts HostViewModel. On creation it tints the status bar according to the
 * API level, turns off the opening transition and inflates the host layout, then awaits a
 * configuration refresh and a WordRepository download. Back presses go first to the child back
 * stack of the last fragment, and the activity finishes once its own back stack is empty.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using MvvmCross;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views;
using Wotd.Shared;
using WOTD.Shared.Mvvm.ViewModels;

namespace WordOfTheDay.Droid.Core.Mvvm.Views
{
    [MvxActivityPresentation]
    [Activity(Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait, LaunchMode = LaunchMode.SingleTop, NoHistory = false)]
    public class HostView : MvxActivity<HostViewModel>
    {
        #region Base Methods

        protected async override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // API 23 and up also get dark status-bar icons through LightStatusBar. API 21–22 only
            // get the color, because LightStatusBar does not exist there.
            if (Window != null && Build.VERSION.SdkInt >= BuildVersionCodes.M)
            {
                Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
                Window.ClearFlags(WindowManagerFlags.TranslucentStatus);
                Window.DecorView.SystemUiVisibility |= (StatusBarVisibility)SystemUiFlags.LightStatusBar;
                Window.SetStatusBarColor(new Android.Graphics.Color(AndroidX.Core.Content.ContextCompat.GetColor(this, Resource.Color.blue_status_bar)));

            }
            else if (Window != null && Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
            {
                Window.SetStatusBarColor(new Android.Graphics.Color(AndroidX.Core.Content.ContextCompat.GetColor(this, Resource.Color.blue_status_bar)));
            }

            // Passing zero for both animation resources turns off the animation for this
            // transition.
            OverridePendingTransition(0, 0);
            SetContentView(Resource.Layout.HostView);

            // OnCreate is async void, so these awaited steps finish after it has returned to
            // Android; the layout is already set before they start.
            await Mvx.IoCProvider.Resolve<IConfigurationService>().UpdateConfigAsync();

            var wordsRepo = await WordRepository.Create(ApplicationOptions.Current);
            await wordsRepo.DownloadAllAsync();
        }

        public override void OnBackPressed()
        {
            if (SupportFragmentManager.Fragments.Any())
            {
                var fragments = SupportFragmentManager.Fragments;
                // PopBackStackImmediate returns true when it popped an entry, which consumes the
                // back press without touching the activity's own back stack.
                if (fragments[fragments.Count - 1].ChildFragmentManager.PopBackStackImmediate())
                    return;
            }

            base.OnBackPressed();

            if (SupportFragmentManager.BackStackEntryCount == 0)
            {
                this.Finish();
            }
        }

        #endregion
    }
}
