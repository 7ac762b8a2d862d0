/*
 * Gives the main screen the settings and analytics services and a command that opens its four
 * tabs.
 */
using System.Threading.Tasks;
using MvvmCross.Commands;
using WOTD.Shared.Mvvm.Services.Abstractions.Interfaces;
using WOTD.Shared.Mvvm.Services.Analytics.Abstractions.Interfaces;
using WOTD.Shared.Mvvm.ViewModels.Base;

namespace WOTD.Shared.Mvvm.ViewModels
{
    public class MainScreenViewModel : BaseViewModel
    {
        public MainScreenViewModel(ISettingsService settings, IAnalyticsService analytics)
        {
            Settings = settings;
            Analytics = analytics;
            ShowInitialViewModelsCommand = new MvxAsyncCommand(ShowInitialViewModelsAsync);
        }

        public ISettingsService Settings { get; }

        public IAnalyticsService Analytics { get; }

        public IMvxAsyncCommand ShowInitialViewModelsCommand { get; }

        /// <summary>
        /// The tabs appear in the order they are shown here.
        /// </summary>
        private async Task ShowInitialViewModelsAsync()
        {
            // Each navigation is awaited before the next one starts; if they were started
            // together, they could finish in any order.
            await Navigation.Navigate<HomeViewModel>();
            await Navigation.Navigate<WordsListViewModel>();
            await Navigation.Navigate<CalendarViewModel>();
            await Navigation.Navigate<SettingsViewModel>();
        }
    }
}
