/*
 * Shows one of the three word lists, all active words, the most popular words or favorites, inside
 * the tabs of the list pager. The list type arrives in the Arguments bundle set by NewInstance and
 * is read in OnCreate. OnViewCreated then loads the matching words from the repository, builds a
 * WordsListAdapter and adds sticky headers and a fast scroller where they fit. Tapping a word row
 * asks the MainScreenView two fragment levels up to show that word's date.
 */
using System;
using Android.Views;
using Android.OS;
using AndroidX.RecyclerView.Widget;
using System.Collections.Generic;
using WordOfTheDay.Droid.Adapters;
using Wotd.Shared;
using WordOfTheDay.Droid.Core;
using WordOfTheDay.Droid.Core.Mvvm.Views;
using WordOfTheDay.Droid.Utils;
using System.Linq;
using Android.Widget;
using Wotd.Shared.Mvvm;
using WordOfTheDay.Droid.Views;

namespace WordOfTheDay.Droid.Fragments
{
    public class WordsListFragment : BaseFragment
    {
        private const string LIST_TYPE_BUNDLE_KEY = "ListType";
        private const int POPULAR_WORDS_COUNT = 100;

        private int _listType;
        private WordsListAdapter _adapter;

        public WordsListFragment()
        {
        }

        /// <summary>
        /// The list type goes into Arguments rather than a constructor parameter, because Android
        /// restores Arguments when it recreates the fragment through the parameterless constructor.
        /// </summary>
        public static WordsListFragment NewInstance(int listType)
        {
            var wordListFragment = new WordsListFragment();
            var mainBundle = new Bundle();
            mainBundle.PutInt(LIST_TYPE_BUNDLE_KEY, listType);
            wordListFragment.Arguments = mainBundle;
            return wordListFragment;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            if (Arguments != null)
                _listType = Arguments.GetInt(LIST_TYPE_BUNDLE_KEY, (int)WordListType.Top);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return inflater.Inflate(Resource.Layout.fragment_words_list, container, false);
        }

        public override async void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            var container = view.FindViewById<RelativeLayout>(Resource.Id.container);
            var defaultFavouriteView = view.FindViewById<LinearLayout>(Resource.Id.favouriteDefaultContainer);

            var recyclerView = view.FindViewById<RecyclerView>(Resource.Id.recyclerView);
            var fastScroller = view.FindViewById<FastScroller>(Resource.Id.fast_scroller);

            var wordList = new List<Word>();

            // This runs in an async void override, so the list fills in after the view is already
            // on screen.
            var repository = await WordRepository.Create(ApplicationOptions.Current);
            switch (_listType)
            {
                case (int)WordListType.Top:
                    AnalyticsHelper.ReportEvent("allwords_click", string.Empty);
                    wordList = (await repository.GetActiveAsync()).OrderBy(i => i.Name).ToList();
                    break;
                case (int)WordListType.Popular:
                    AnalyticsHelper.ReportEvent("popularwords_click", string.Empty);
                    // Popular keeps the order the repository returns, capped at
                    // POPULAR_WORDS_COUNT words, while the other two lists are sorted by Name
                    // here.
                    wordList = await repository.GetPopularWordsAsync(POPULAR_WORDS_COUNT);
                    recyclerView.VerticalScrollBarEnabled = false;
                    break;
                case (int)WordListType.Favorites:
                    AnalyticsHelper.ReportEvent("favwords_click", string.Empty);
                    wordList = (await repository.GetFavoriteWordsAsync()).OrderBy(i => i.Name).ToList();
                    // An empty favorites list swaps the list container for the default favourites
                    // view. The empty adapter is still attached below.
                    if (!wordList.Any())
                    {
                        container.Visibility = ViewStates.Gone;
                        defaultFavouriteView.Visibility = ViewStates.Visible;
                    }
                    break;
            }

            _adapter = new WordsListAdapter(wordList, (WordListType)_listType);
            recyclerView.SetAdapter(_adapter);
            _adapter.ItemClick += OnItemClick;

            recyclerView.SetLayoutManager(new LinearLayoutManager(Context));
            // Top and Favorites get sticky letter headers; for Top the adapter has no header rows,
            // so no header position is ever found.
            if (_listType == (int)WordListType.Top || _listType == (int)WordListType.Favorites)
                recyclerView.AddItemDecoration(new HeaderItemDecoration(recyclerView, _adapter));

            fastScroller.SetRecyclerView(recyclerView);
            // Popular hides the fast scroller and, above, the scroll bar, because its words are in
            // repository order, not alphabetical.
            if (_listType == (int)WordListType.Popular)
                fastScroller.Visibility = ViewStates.Gone;
        }

        private void OnItemClick(object sender, ClickParameters clickParameters)
        {
            // The list lives in the pager fragment, which in turn lives in MainScreenView, hence
            // two ParentFragment steps.
            if (ParentFragment.ParentFragment is MainScreenView mainScreenView && _adapter != null)
            {
                var data = _adapter.Find(clickParameters.Position);
                // Header rows are also clickable, so only Item rows carry a Word whose date is
                // used.
                if (data.Type == WordListItemType.Item)
                {
                    var wordItem = data.Entity as Word;
                    if (wordItem != null)
                    {
                        var clickedDate = wordItem.Date;
                        // Forget starts the date change without awaiting it, so the tap handler
                        // returns at once.
                        mainScreenView.SetCurrentDate(clickedDate).Forget();
                    }
                }
            }
        }
    }
}
