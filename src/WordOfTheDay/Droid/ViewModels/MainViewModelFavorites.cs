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
        public static Task<Card> AddCardToFavorites(this MainViewModel vm, Card card) => SetFavorite(vm, card, true);

        public static Task<Card> RemoveCardFromFavorites(this MainViewModel vm, Card card) => SetFavorite(vm, card, false);

        static async Task<Card> SetFavorite(MainViewModel vm, Card card, bool isFavorite)
        {
            var updated = await Api.SetCardFavorite(card, isFavorite, vm.FilterBy.GetLocale());
            // TodayCard keeps the answered state, so the card the fragment refills from shows it.
            if (updated != null && vm.TodayCard?.Id == updated.Id)
                vm.TodayCard.IsFavorite = updated.IsFavorite;
            return updated;
        }
    }
}
