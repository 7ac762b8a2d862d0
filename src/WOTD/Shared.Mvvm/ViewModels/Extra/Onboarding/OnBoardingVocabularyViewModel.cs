/*
 * Shows the words given to SetWords as toggleable chips, each tracking its own selection; Continue
 * runs the flow's callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using MvvmCross.Commands;
using WOTD.Shared.Mvvm.ViewModels.Base;

namespace WOTD.Shared.Mvvm.ViewModels.Extra.Onboarding
{
    /// <summary>
    /// Setup page: the user taps the words they already know.
    /// </summary>
    public class OnBoardingVocabularyViewModel : BaseViewModel
    {
        private IEnumerable<VocabularyWordViewModel> _words = new List<VocabularyWordViewModel>();

        public OnBoardingVocabularyViewModel(Action next)
        {
            ContinueCommand = new MvxCommand(next);
        }

        public IEnumerable<VocabularyWordViewModel> Words
        {
            get => _words;
            private set => SetProperty(ref _words, value);
        }

        public ICommand ContinueCommand { get; }

        /// <summary>
        /// A null list produces no chips. ToList builds the chips once, so their Selected state
        /// survives later enumerations. Calling this again replaces the chips and drops earlier
        /// selections.
        /// </summary>
        internal void SetWords(IEnumerable<string> words) =>
            Words = (words ?? Enumerable.Empty<string>()).Select(w => new VocabularyWordViewModel(w)).ToList();
    }
}
