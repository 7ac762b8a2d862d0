/*
 * Welcome screen view model: its two texts come from the Localization indexer keyed by each
 * property's own name, and its command navigates to the setup screen.
 */
using System.Windows.Input;
using MvvmCross.Commands;
using WOTD.Shared.Mvvm.ViewModels.Base;

namespace WOTD.Shared.Mvvm.ViewModels
{
    /// <summary>
    /// The welcome screen; Get started opens the setup pages.
    /// </summary>
    public class OnBoardingViewModel : BaseViewModel
    {
        public OnBoardingViewModel()
        {
            GetStartedCommand = new MvxAsyncCommand(() => Navigation.Navigate<OnBoardingSetupViewModel>());
        }

        public string OnboardingMessage => Localization[nameof(OnboardingMessage)];

        public string GetStarted => Localization[nameof(GetStarted)];

        public ICommand GetStartedCommand { get; }
    }
}
