/*
 * Hosts the word lists in three tabs, Top, Popular and Favorites, with a search field above them
 * that swaps the tabs for a results list while it holds non-blank text. OnCreateView finds the
 * views and wires the search, clear and voice handlers. OnViewCreated then builds the tabs on the
 * UI thread and asynchronously loads the active words into the search adapter. Until that load
 * finishes, _searchAdapter is null, which is why the handlers call it with ?. . Picking a search
 * result clears the field and asks the parent MainScreenView to show that word's date, and each
 * lifecycle change hides the keyboard through the same parent.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Speech;
using Android.Views;
using Android.Widget;
using AndroidX.ViewPager.Widget;
using AndroidX.RecyclerView.Widget;
using Google.Android.Material.Tabs;
using Wotd.Shared;
using WordOfTheDay.Droid.Core;
using WordOfTheDay.Droid.Core.Mvvm.Views;
using WordOfTheDay.Droid.Utils;
using AndroidX.Core.Content;
using System.Linq;
using Wotd.Shared.Mvvm;

namespace WordOfTheDay.Droid.Fragments
{
    public class WordListPagerFragment : BaseFragment
    {
        public const string TAG = "ListFragment";

        private EditText _textSearch;
        private ImageButton _btnVoiceSearch;
        private ImageButton _btnClear;
        private TabLayout _tabLayout;
        private ViewPagerAdapter _adapter;
        private RecyclerView _rvSearchResults;
        private ViewPager _viewPager;

        /// <summary>
        /// Feature name passed to PackageManager.HasSystemFeature to decide whether voice search is
        /// offered at all.
        /// </summary>
        private const string MICROPHONE_EXIST = "android.hardware.microphone";
        private bool _microphoneEnabled;
        /// <summary>
        /// Request code passed to StartActivityForResult for the speech recognizer, so that result
        /// can be told apart from other activity results.
        /// </summary>
        private readonly int VOICE = 10;
        /// <summary>
        /// Tab to select once the pager exists; -1, the NewInstance default, is outside the range
        /// SetPageIndex accepts, so the pager keeps its first page.
        /// </summary>
        private int _selectedPageIndex;
        private SearchResultsAdapter _searchAdapter;
 
        public WordListPagerFragment()
        {
        }

        public WordListPagerFragment(int selectedPageIndex)
        {
            _selectedPageIndex = selectedPageIndex;
        }

        public static WordListPagerFragment NewInstance(int selectedPageIndex = -1)
        {
            return new WordListPagerFragment(selectedPageIndex);
        }

        /// <summary>
        /// The index is stored even when the pager is not ready yet, because InitTabs applies
        /// _selectedPageIndex again after building the adapter. Out-of-range values, and the page
        /// already shown, leave the pager as it is.
        /// </summary>
        public void SetPageIndex(int pageIndex)
        {
            _selectedPageIndex = pageIndex;
            if (_viewPager != null && _adapter != null &&
                _selectedPageIndex >= 0 && _selectedPageIndex < _adapter.Count &&
                _selectedPageIndex != _viewPager.CurrentItem)
            {
                _viewPager.CurrentItem = _selectedPageIndex;
            }
        }
    
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override void OnResume()
        {
            base.OnResume();

            // Asks the pager to take focus, which, when granted, takes it from the search field,
            // so the field falls back to its dimmed, unfocused look.
            if (_viewPager != null)
                _viewPager.RequestFocus();

            if (ParentFragment is MainScreenView mainScreenView)
                mainScreenView.HideKeyboard();
        }

        public override void OnPause()
        {
            if (ParentFragment is MainScreenView mainScreenView)
                mainScreenView.HideKeyboard();

            base.OnPause();
        }

        public override void OnHiddenChanged(bool hidden)
        {
            base.OnHiddenChanged(hidden);

            if (hidden)
            {
                if (ParentFragment is MainScreenView mainScreenView)
                    mainScreenView.HideKeyboard();
            }
            else
            {
                if (_viewPager != null)
                    _viewPager.RequestFocus();

                if (ParentFragment is MainScreenView mainScreenView)
                    mainScreenView.HideKeyboard();
            }
        }

        /// <summary>
        /// Views are looked up here because the event handlers below close over these fields. The
        /// pager's adapter and the search adapter are attached later, in OnViewCreated.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.fragment_list_pager, container, false);

            if (Activity != null)
                Activity.Title = string.Empty;

            _textSearch = view.FindViewById<EditText>(Resource.Id.text_search);
            _btnVoiceSearch = view.FindViewById<ImageButton>(Resource.Id.btn_voice_search);
            _btnClear = view.FindViewById<ImageButton>(Resource.Id.btn_clear);
            _tabLayout = view.FindViewById<TabLayout>(Resource.Id.tabs);
            _rvSearchResults = view.FindViewById<RecyclerView>(Resource.Id.rv_search_results);
            _viewPager = view.FindViewById<ViewPager>(Resource.Id.viewpager);

            // Non-blank text switches to search mode: tabs and pager hidden, results and the clear
            // button shown, results filtered by the untrimmed text. Blank text, including text
            // cleared by ClearSearchField, restores the tabs, empties the results and shows the
            // voice button again when a microphone exists.
            _textSearch.TextChanged += (sender, e) =>
            {
                var text = e.Text.ToString();
                if (!string.IsNullOrWhiteSpace(text))
                {
                    _btnVoiceSearch.Visibility = ViewStates.Gone;
                    _btnClear.Visibility = ViewStates.Visible;
                    _tabLayout.Visibility = ViewStates.Gone;
                    _viewPager.Visibility = ViewStates.Gone;
                    _rvSearchResults.Visibility = ViewStates.Visible;
                    _searchAdapter?.Set(text);
                }
                else
                {
                    _rvSearchResults.Visibility = ViewStates.Gone;
                    _tabLayout.Visibility = ViewStates.Visible;
                    _viewPager.Visibility = ViewStates.Visible;
                    _searchAdapter?.Clear();
                    _btnVoiceSearch.Visibility = _microphoneEnabled ? ViewStates.Visible : ViewStates.Gone;
                    _btnClear.Visibility = ViewStates.Gone;
                }
            };

            // Gaining focus brightens the field and drops its hint. If the field still holds text
            // from earlier, search mode is restored with that text. Losing focus dims it to 0.3
            // alpha and shows the tabs again, but keeps the typed text.
            _textSearch.FocusChange += (sender, e) =>
            {
                if (e.HasFocus)
                {
                    _textSearch.Alpha = 1.0f;
                    _btnVoiceSearch.Visibility = _microphoneEnabled ? ViewStates.Visible : ViewStates.Gone;
                    _textSearch.Hint = string.Empty;
                    if (!string.IsNullOrWhiteSpace(_textSearch.Text))
                    {
                        _btnVoiceSearch.Visibility = ViewStates.Gone;
                        _btnClear.Visibility = ViewStates.Visible;
                        _tabLayout.Visibility = ViewStates.Gone;
                        _viewPager.Visibility = ViewStates.Gone;
                        _rvSearchResults.Visibility = ViewStates.Visible;
                        _searchAdapter?.Set(_textSearch.Text);
                    }
                }
                else
                {
                    _textSearch.Alpha = 0.3f;
                    _btnVoiceSearch.Visibility = ViewStates.Gone;
                    _btnClear.Visibility = ViewStates.Gone;
                    _textSearch.Hint = Localization.Get("search");
                    _rvSearchResults.Visibility = ViewStates.Gone;
                    _tabLayout.Visibility = ViewStates.Visible;
                    _viewPager.Visibility = ViewStates.Visible;
                }
            };

            _btnClear.Click += (sender, e) =>
            {
                ClearSearchField();
            };

            // Only devices that report a microphone get a voice button handler, and
            // _microphoneEnabled keeps the text and focus handlers from showing the button on
            // other devices.
            if (Context?.PackageManager?.HasSystemFeature(MICROPHONE_EXIST) == true)
                {
                    _microphoneEnabled = true;

                    _btnVoiceSearch.Click += (sender, e) =>
                    {
                        Intent intent = new Intent(RecognizerIntent.ActionRecognizeSpeech);
                        intent.PutExtra(RecognizerIntent.ExtraLanguageModel, RecognizerIntent.LanguageModelFreeForm);
                        intent.PutExtra(RecognizerIntent.ExtraPrompt, Localization.Get("speak_now"));
                        // Silence timeouts of 1500 ms end the recognition, a 15000 ms minimum
                        // input length is requested, and only one result is asked for.
                        intent.PutExtra(RecognizerIntent.ExtraSpeechInputCompleteSilenceLengthMillis, 1500);
                        intent.PutExtra(RecognizerIntent.ExtraSpeechInputPossiblyCompleteSilenceLengthMillis, 1500);
                        intent.PutExtra(RecognizerIntent.ExtraSpeechInputMinimumLengthMillis, 15000);
                        intent.PutExtra(RecognizerIntent.ExtraMaxResults, 1);

                        // Keeps the first two characters of the app's locale language, e.g. "en"
                        // from "en", and uses them as the recognition language and preference.
                        var locale = ApplicationOptions.Current.Locale.Language.Substring(0, 2);
                        intent.PutExtra(RecognizerIntent.ExtraLanguage, locale);
                        intent.PutExtra(RecognizerIntent.ExtraLanguagePreference, locale);
                        intent.PutExtra(RecognizerIntent.ExtraOnlyReturnLanguagePreference, locale);
                        StartActivityForResult(intent, VOICE);
                    };
                }
                else
                {
                    _microphoneEnabled = false;
                    _btnVoiceSearch.Visibility = ViewStates.Gone;
                }

            return view;
        }

        public override async void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            InitTabs();

            // Words are sorted by ClearName here, so search results keep that order, because Set's
            // Where filter preserves it.
            var items = (await (await WordRepository.Create(ApplicationOptions.Current)).GetActiveAsync()).OrderBy(i => i.ClearName).ToList();

            // The search adapter is created only after the repository load, so text typed before
            // that point filters nothing until the next text or focus change.
            _searchAdapter = new SearchResultsAdapter(items);
            _rvSearchResults.SetAdapter(_searchAdapter);
            _searchAdapter.ItemClick += OnSearchItemClick;

            _rvSearchResults.SetLayoutManager(new LinearLayoutManager(Context, LinearLayoutManager.Vertical, false));
        }

        /// <summary>
        /// Writing the text fires TextChanged, which enters search mode; RequestFocus then runs the
        /// focused branch of the focus handler, so the results stay visible.
        /// </summary>
        public void SetVoiceSearchResult(string text)
        {
            if (!string.IsNullOrEmpty(text))
            {
                _textSearch.Text = text;
                _textSearch.RequestFocus();
            }
        }

        /// <summary>
        /// Setting empty text runs the TextChanged blank branch, which restores the tabs and
        /// empties the search results. Focus then moves to the pager and the keyboard is hidden.
        /// </summary>
        private void ClearSearchField()
        {
            if (_textSearch != null)
                _textSearch.Text = string.Empty;
            if (_viewPager != null)
                _viewPager.RequestFocus();

            if (ParentFragment is MainScreenView mainScreenView)
                mainScreenView.HideKeyboard();
        }

        private void InitTabs()
        {
            // Does nothing when the fragment has no Activity. Otherwise the pager and tabs are
            // built on the UI thread, because OnViewCreated reaches this point before its await.
            Activity?.RunOnUiThread(() =>
            {
                if (_viewPager != null)
                {
                    SetupViewPager(_viewPager);

                    if (_tabLayout != null && _adapter != null && _adapter.HasFragments)
                    {
                        _tabLayout.SetTabTextColors(ContextCompat.GetColor(Context,Resource.Color.wordListFragmentTab),
                                                               ContextCompat.GetColor(Context,Resource.Color.wordListFragmentTabSelected));
                        _tabLayout.Visibility = ViewStates.Visible;
                        _tabLayout.SetupWithViewPager(_viewPager);
                        // SetupTabs must follow SetupWithViewPager, because that call creates tabs
                        // from the adapter's page titles, which are empty strings here.
                        SetupTabs(_tabLayout);
                    }
                    
                    // Applies an index that SetPageIndex stored before the pager had an adapter.
                    SetPageIndex(_selectedPageIndex);
                }
            });
        }

        private void OnSearchItemClick(object sender, ClickParameters e)
        {
            if (ParentFragment is MainScreenView mainScreenView && _searchAdapter != null)
            {
                // The date is read before ClearSearchField, because clearing the text empties the
                // adapter's items and this position would no longer point at the tapped word.
                var clickedDate = _searchAdapter.FindItemDate(e.Position);
                ClearSearchField();
                mainScreenView.SetCurrentDate(clickedDate).Forget();
            }
        }

        private void SetupViewPager(ViewPager viewPager)
        {
            _adapter = new ViewPagerAdapter(ChildFragmentManager);

            // Tab order here, Top, Popular, Favorites, is what SetupTabs relies on when it labels
            // tabs 0, 1 and 2.
            _adapter.AddFragment(WordsListFragment.NewInstance((int)WordListType.Top), string.Empty);
            _adapter.AddFragment(WordsListFragment.NewInstance((int)WordListType.Popular), string.Empty);
            _adapter.AddFragment(WordsListFragment.NewInstance((int)WordListType.Favorites), string.Empty);

            // Keeps one page on each side of the current one alive, so swiping to a neighbouring
            // list does not recreate that fragment.
            viewPager.OffscreenPageLimit = 1;
            viewPager.Adapter = _adapter;
        }

        private void SetupTabs(TabLayout tabLayout)
        {
            if (tabLayout != null)
            {
                tabLayout.GetTabAt(0).SetText(Localization.Get("all_words"));
                tabLayout.GetTabAt(1).SetText(Localization.Get("popular_words"));
                tabLayout.GetTabAt(2).SetText(Localization.Get("favorites"));
            }
        }
    }
}
