using System.Threading.Tasks;
using WOTD.Core.NetStandard.Apis;
using WOTD.Core.NetStandard.Models;

namespace WordOfTheDay.Droid.ViewModels
{
    /// <summary>
    /// The like toggle of FragmentMain: the server stores the card's favourite state in the
    /// chosen card language and answers the updated card.
    /// </summary>
    public static class MainViewModelFavorites
    {
        public static Task<Card> AddCardToFavorites(this MainViewModel vm, Card card) =>
            Api.SetCardFavorite(card, true, vm.FilterBy.GetLocale());

        public static Task<Card> RemoveCardFromFavorites(this MainViewModel vm, Card card) =>
            Api.SetCardFavorite(card, false, vm.FilterBy.GetLocale());
    }
}
