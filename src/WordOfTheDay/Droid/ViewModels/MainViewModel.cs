/*
 * Holds the main screen's state: chosen locale, today's card, today's bonus card and fetch and
 * subscription flags, each setter raising PropertyChanged. FetchDataAsync loads today's card and
 * the bonus list together from the network or the cache, guarded by IsFetching. After its first
 * fetch that gets both results, it starts a 30-minute timer that retries a network fetch while no
 * card is held.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Timers;
using universal_app.ViewModels;
using WOTD.Core.Infra;
using WOTD.Core.Infra.Exceptions;
using WOTD.Core.Infra.Helpers;
using WOTD.Core.NetStandard.Apis;
using WOTD.Core.NetStandard.Models;
using WordOfTheDay.Shared.Models;

namespace WordOfTheDay.Droid.ViewModels
{
    public class MainViewModel : ViewModel
    {
        /// <summary>
        /// Starts from the locale stored by LocaleHelper, which the FilterBy setter keeps up to
        /// date.
        /// </summary>
        private Locale _filterBy = LocaleHelper.GetStoredLocale();
        private bool _isFetching;
        private Card _todayCard;
        private Card _todayBonusCard;
        private bool _refetchTimerStarted = false;
        private bool _isUserSubscribed;

        /// <summary>
        /// Each read builds a new LocaleViewModel. The setter raises TodayCard, not FilterBy, so
        /// subscribers redraw the current card.
        /// </summary>
        public LocaleViewModel FilterBy
        {
            get => new LocaleViewModel(_filterBy);
            set
            {
                _filterBy = value.GetLocale();
                LocaleHelper.SetStoredLocale(_filterBy);
                RaisePropertyChanged(nameof(TodayCard));
            }
        }

        /// <summary>
        /// A new list on each read; its order sets spinner positions, with English at position 0,
        /// which the fragment's first-selection check relies on.
        /// </summary>
        public List<LocaleViewModel> FilterByOptions => new List<LocaleViewModel>
        {
            new LocaleViewModel(Locale.En),
            new LocaleViewModel(Locale.Ru),
            new LocaleViewModel(Locale.Es),
            new LocaleViewModel(Locale.Fr),
            new LocaleViewModel(Locale.De),
            new LocaleViewModel(Locale.Ar),
            new LocaleViewModel(Locale.Bg),
            new LocaleViewModel(Locale.Ca),
            new LocaleViewModel(Locale.Cs),
            new LocaleViewModel(Locale.Da),
            new LocaleViewModel(Locale.El),
            new LocaleViewModel(Locale.Et),
            new LocaleViewModel(Locale.Fi),
            new LocaleViewModel(Locale.Hr),
            new LocaleViewModel(Locale.Hu),
            new LocaleViewModel(Locale.Id),
            new LocaleViewModel(Locale.It),
            new LocaleViewModel(Locale.Ja),
            new LocaleViewModel(Locale.Ko),
            new LocaleViewModel(Locale.Lt),
            new LocaleViewModel(Locale.Lv),
            new LocaleViewModel(Locale.Nb),
            new LocaleViewModel(Locale.Nl),
            new LocaleViewModel(Locale.Pl),
            new LocaleViewModel(Locale.PtBr),
            new LocaleViewModel(Locale.Ro),
            new LocaleViewModel(Locale.Sk),
            new LocaleViewModel(Locale.Sl),
            new LocaleViewModel(Locale.Sv),
            new LocaleViewModel(Locale.Th),
            new LocaleViewModel(Locale.Tr),
            new LocaleViewModel(Locale.Uk),
            new LocaleViewModel(Locale.Vi),
            new LocaleViewModel(Locale.Zh),
            new LocaleViewModel(Locale.Bn)
        };

        /// <summary>
        /// UTC date in "dd MMM", for example 5 March gives "05 Mar" with the month abbreviation
        /// from the current culture; compared with each bonus card's DateWithoutYear.
        /// </summary>
        public string Today => DateTime.UtcNow.ToString("dd MMM");
        public string Date { get; set; }
        public Card TodayCard
        {
            get => _todayCard;
            set
            {
                _todayCard = value;
                RaisePropertyChanged(nameof(TodayCard));
            }
        }

        public Card TodayBonusCard
        {
            get => _todayBonusCard;
            set
            {
                _todayBonusCard = value;
                RaisePropertyChanged(nameof(TodayBonusCard));
            }
        }

        public bool IsFetching
        {
            get => _isFetching;
            set
            {
                _isFetching = value;
                RaisePropertyChanged(nameof(IsFetching));
            }
        }

        public bool IsUserSubscribed
        {
            get => _isUserSubscribed;
            set
            {
                _isUserSubscribed = value;
                RaisePropertyChanged(nameof(IsUserSubscribed));
            }
        }

        public async Task FetchDataAsync(DataFlow dataFlow)
        {
            // An overlapping call returns at once and does not wait for the running fetch.
            if (IsFetching)
                return;

            IsFetching = true;

            try
            {
                var task = dataFlow == DataFlow.Network
                    ? Api.GetTodayCard(FilterBy.GetLocale())
                    : Api.GetTodayCardFromCache(FilterBy.GetLocale());

                var listTask = dataFlow == DataFlow.Network
                    ? Api.GetBonusCards(FilterBy.GetLocale())
                    : Api.GetBonusCardsFromCache(FilterBy.GetLocale());

                // Both requests are started above before this await, so they run concurrently.
                await Task.WhenAll(task, listTask);

                if (task.Result == null || listTask.Result == null)
                {
                    // Only the network path throws on a missing result; from the cache the cards
                    // stay unchanged. Both the throw and the return skip the timer setup below.
                    if (dataFlow == DataFlow.Network)
                        throw new MainDataRequestFailedException();

                    return;
                }

                TodayCard = task.Result; //Api returns a card only if it is in cache or was downloaded today
                // Find gives null when no bonus card matches Today's string, which clears
                // TodayBonusCard.
                TodayBonusCard = listTask.Result.Find(t => t.DateWithoutYear == Today);
            }
            finally
            {
                // Clears the flag on success, early return and exception alike, so later fetches
                // aren't blocked.
                IsFetching = false;
            }

            if (!_refetchTimerStarted)
            {
                var timer = new Timer();
                // 30 × 60 × 1000 = 1,800,000 ms. System.Timers.Timer raises Elapsed on a
                // thread-pool thread, so fetches it starts raise their notifications there.
                timer.Interval = 30 * 60 * 1000;
                timer.Elapsed += TimerOnElapsed;
                timer.Start();

                _refetchTimerStarted = true;
            }
        }

        /// <summary>
        /// This runs on a timer thread with no caller to observe it, so a failed fetch is logged
        /// here and the next tick tries again.
        /// </summary>
        private async void TimerOnElapsed(object sender, ElapsedEventArgs e)
        {
            // Once a card is held each tick returns here, though the timer keeps running.
            if (TodayCard != null)
                return;

            try
            {
                await FetchDataAsync(DataFlow.Network);
            }
            catch (Exception ex)
            {
                Wotd.Shared.ErrorLog.Log(ex);
            }
        }
    }
}
