using System.Windows.Input;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace WOTD.Shared.Mvvm.ViewModels.Extra.Onboarding
{
    /// <summary>
    /// A word chip; tapping it toggles whether the user knows the word.
    /// </summary>
    public class VocabularyWordViewModel : MvxNotifyPropertyChanged
    {
        private bool _selected;

        public VocabularyWordViewModel(string word)
        {
            Word = word;
            Command = new MvxCommand(() => Selected = !Selected);
        }

        public string Word { get; }

        public bool Selected
        {
            get => _selected;
            set => SetProperty(ref _selected, value);
        }

        public ICommand Command { get; }
    }
}
