using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmCross.Commands;
using WOTD.Shared.Mvvm.Repositories.Abstractions.Interfaces;
using WOTD.Shared.Mvvm.Services.Abstractions.Interfaces;
using WOTD.Shared.Mvvm.Services.Payments.Abstractions.Interfaces;
using WOTD.Shared.Mvvm.ViewModels.Base;
using WOTD.Shared.Mvvm.ViewModels.Extra.Onboarding;
using WotdSettings = Wotd.Shared.Settings;

namespace WOTD.Shared.Mvvm.ViewModels
{
    /// <summary>
    /// The setup pages in their fixed order: language, vocabulary, notifications, voice, purchase.
    /// Continue on a page moves to the next one; closing (or subscribing on) the purchase page ends
    /// onboarding for good and shows the main screen.
    /// </summary>
    public class OnBoardingSetupViewModel : BaseViewModel
    {
        private readonly OnBoardingVocabularyViewModel _vocabulary;
        private readonly OnBoardingVoiceViewModel _voice;
        private readonly ISettingsService _settings;
        private byte _currentSetup;
        private bool _trialEnabled;

        public OnBoardingSetupViewModel(ISettingsService settings, IStoreProductsProvider store, IProductsRepository productsRepository)
        {
            _settings = settings;
            _vocabulary = new OnBoardingVocabularyViewModel(Next);
            _voice = new OnBoardingVoiceViewModel(settings, Next);
            SetupModels = new List<BaseViewModel>
            {
                new OnBoardingLangViewModel(Next),
                _vocabulary,
                new OnboardingNotificationsViewModel(settings, Next),
                _voice,
                new PurchaseViewModel(settings, store, productsRepository) { CloseAction = FinishAsync }
            };
            CloseCommand = new MvxAsyncCommand(FinishAsync);
        }

        public IList<BaseViewModel> SetupModels { get; }

        public byte CurrentSetup
        {
            get => _currentSetup;
            private set => SetProperty(ref _currentSetup, value);
        }

        public ICommand CloseCommand { get; }

        /// <summary>
        /// The known-words choices and the sample word come from the server's init config.
        /// </summary>
        public override async Task Initialize()
        {
            await base.Initialize();
            try
            {
                var config = await global::Wotd.Shared.WebAPIService.Instance.GetInitConfigAsync();
                _vocabulary.SetWords(config?.OnBoardingKnownWords);
                _voice.ListenWordId = config?.OnBoardingListenWordId ?? 0;
                _trialEnabled = config?.EnableTrialPeriod ?? false;
            }
            catch (Exception e)
            {
                global::Wotd.Shared.ErrorLog.Log(e);
            }
        }

        private void Next()
        {
            if (CurrentSetup < SetupModels.Count - 1)
                CurrentSetup++;
        }

        private async Task FinishAsync()
        {
            WotdSettings.NeedsToShowOnBoarding = false;
            // Whoever has just been through onboarding has nothing new to be shown; adverts wait for this.
            WotdSettings.NewFeatureScreenPresented = true;
            await Navigation.Navigate<MainScreenViewModel>();
            // Whoever leaves without a subscription is offered the free trial, where the init config enables it.
            if (_trialEnabled && !_settings.HasActiveSubscription)
            {
                // The offer is shown inside the main screen, whose fragment is added once the queued transaction runs.
                await Task.Yield();
                await Navigation.Navigate<TrialOfferViewModel>();
            }
        }
    }
}
