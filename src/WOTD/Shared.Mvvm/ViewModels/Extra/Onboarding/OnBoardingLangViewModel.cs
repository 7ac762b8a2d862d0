/*
 * Holds the yes/no answer to the proficiency question. AnswerCommand stores the bound boolean, and
 * ContinueCommand runs the callback supplied by the setup flow; the answer stays on this object.
 */
using System;
using System.Windows.Input;
using MvvmCross.Commands;
using WOTD.Shared.Mvvm.ViewModels.Base;

namespace WOTD.Shared.Mvvm.ViewModels.Extra.Onboarding
{
    /// <summary>
    /// Setup page: whether the user is a native speaker of the app's language.
    /// </summary>
    public class OnBoardingLangViewModel : BaseViewModel
    {
        private bool _isLangProficiency;

        public OnBoardingLangViewModel(Action next)
        {
            // The command parameter is the tapped answer, true or false.
            AnswerCommand = new MvxCommand<bool>(answer => IsLangProficiency = answer);
            ContinueCommand = new MvxCommand(next);
        }

        public bool IsLangProficiency
        {
            get => _isLangProficiency;
            set => SetProperty(ref _isLangProficiency, value);
        }

        public ICommand AnswerCommand { get; }

        public ICommand ContinueCommand { get; }
    }
}
