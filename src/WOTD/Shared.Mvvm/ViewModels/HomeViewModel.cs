/*
 * Gives the home view the startup tracker, whose StartupTask completes once Complete is called.
 */
using WOTD.Shared.Mvvm.Services.Abstractions.Interfaces;
using WOTD.Shared.Mvvm.ViewModels.Base;

namespace WOTD.Shared.Mvvm.ViewModels
{
    public class HomeViewModel : BaseViewModel
    {
        public HomeViewModel(IStartupTracker startupTracker)
        {
            StartupTracker = startupTracker;
        }

        public IStartupTracker StartupTracker { get; }
    }
}
