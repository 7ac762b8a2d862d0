using MvvmCross;
using WOTD.Shared.Mvvm.Services;
using WOTD.Shared.Mvvm.Services.Abstractions.Interfaces;
using WOTD.Shared.Mvvm.ViewModels.Base;
using WotdSettings = Wotd.Shared.Settings;

namespace WOTD.Shared.Mvvm.ViewModels
{
    /// <summary>
    /// The host activity of every screen, and the app start. Each start counts as a launch and tracks
    /// its own startup; the first appearance shows onboarding until it has been finished, and the
    /// main screen after that.
    /// </summary>
    public class HostViewModel : BaseViewModel
    {
        private bool _firstScreenShown;

        public override void Prepare()
        {
            base.Prepare();
            WotdSettings.LaunchesCount++;
            WotdSettings.IntersCounter = 0;
            Mvx.IoCProvider.RegisterSingleton<IStartupTracker>(new StartupTracker());
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();
            if (_firstScreenShown)
                return;

            _firstScreenShown = true;
            _ = WotdSettings.NeedsToShowOnBoarding
                ? Navigation.Navigate<OnBoardingViewModel>()
                : Navigation.Navigate<MainScreenViewModel>();
        }
    }
}
