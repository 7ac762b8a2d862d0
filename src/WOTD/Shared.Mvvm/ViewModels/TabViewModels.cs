using WOTD.Shared.Mvvm.ViewModels.Base;

namespace WOTD.Shared.Mvvm.ViewModels
{
    /// <summary>
    /// The calendar tab; its view works on the word repository itself.
    /// </summary>
    public class CalendarViewModel : BaseViewModel
    {
    }

    /// <summary>
    /// The word lists tab; its view works on the word repository itself.
    /// </summary>
    public class WordsListViewModel : BaseViewModel
    {
    }
}
