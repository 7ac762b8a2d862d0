/*
 * Two-step rating dialog. DialogStep starts at Ask, and only LoveItCommand moves it to Rate.
 * NeedsWorkCommand calls ExternalApps.SendMail with the support address, a subject of the
 * localized word_of_the_day text plus " support", and the device configuration's StringValue, then
 * closes. RateCommand opens IAppConfig.StoreUrl and closes. NotNowCommand closes at either step.
 */
using System;
using System.Windows.Input;
using MvvmCross.Commands;
using WOTD.Shared.Mvvm.Models.Abstractions.Interfaces;
using WOTD.Shared.Mvvm.Services;
using WOTD.Shared.Mvvm.Utils.Abstractions;
using WOTD.Shared.Mvvm.ViewModels.Base;

namespace WOTD.Shared.Mvvm.ViewModels
{
    /// <summary>
    /// Asks whether the user likes the app: "needs work" opens a support mail, "love it" moves on to
    /// the rate step, which opens the store page.
    /// </summary>
    public class RateAppViewModel : BaseViewModel
    {
        public enum Step
        {
            Ask,
            Rate
        }

        private readonly IAppConfig _appConfig;
        private readonly IDeviceConfiguration _deviceConfiguration;
        /// <summary>
        /// Every dialog opens at Ask, and nothing sets it back from Rate.
        /// </summary>
        private Step _dialogStep = Step.Ask;

        public RateAppViewModel(IAppConfig appConfig, IDeviceConfiguration deviceConfiguration)
        {
            _appConfig = appConfig;
            _deviceConfiguration = deviceConfiguration;
            NeedsWorkCommand = new MvxAsyncCommand(async () =>
            {
                // SendMail is not awaited, so the dialog closes as soon as the call returns.
                ExternalApps.SendMail(global::Wotd.Shared.Constants.SupportEmail, $"{Localization["word_of_the_day"]} support",
                    _deviceConfiguration.StringValue, Localization["email_app"]);
                await Navigation.Close(this);
            });
            // The view's transition has to begin before the step changes.
            LoveItCommand = new MvxCommand<Action>(beginTransition =>
            {
                // The action may be null, so the command also works from a binding that passes no
                // parameter.
                beginTransition?.Invoke();
                DialogStep = Step.Rate;
            });
            RateCommand = new MvxAsyncCommand(async () =>
            {
                ExternalApps.OpenUrl(_appConfig.StoreUrl);
                await Navigation.Close(this);
            });
            NotNowCommand = new MvxAsyncCommand(() => Navigation.Close(this));
        }

        public Step DialogStep
        {
            get => _dialogStep;
            private set => SetProperty(ref _dialogStep, value);
        }

        public ICommand NeedsWorkCommand { get; }

        public ICommand LoveItCommand { get; }

        public ICommand RateCommand { get; }

        public ICommand NotNowCommand { get; }
    }
}
