/*
 * A words tab puts a search field above a three-page pager of Top, Popular and Favorites lists.
 * Text in the field hides the tabs and pager and shows a results list filtered by
 * SearchResultsAdapter; an empty field brings them back. The adapter is built only after the
 * active words load, sorted by ClearName, and then applies any text already typed. Choosing a
 * result clears the search and asks the parent MainScreenView to change its date. Voice search
 * starts a speech recognizer through the parent fragment, and SetVoiceSearchResult puts the
 * recognized text in the field. A page index set before the pager exists is kept in
 * _selectedPageIndex and applied once InitTabs builds the pager.
 */
using System;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Speech;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using AndroidX.ViewPager.Widget;
using MvvmCross.Binding;
using MvvmCross.Binding.BindingContext;
using MvvmCross.ViewModels;
using Google.Android.Material.Tabs;
using Wotd.Shared;
using WordOfTheDay.Droid.Core.Mvvm.Utils.Attributes;
using WordOfTheDay.Droid.Core.Mvvm.Views.Base;
using WordOfTheDay.Droid.Fragments;
using WOTD.Shared.Mvvm.MvvmCross;
using WOTD.Shared.Mvvm.ViewModels;

namespace WordOfTheDay.Droid.Core.Mvvm.Views
{
	[Register("WordListView")]
	public class WordListView : BaseMvxTabFragment<WordsListViewModel>
	{
		public const string TAG = "ListFragment";

		#region UI

		private EditText _textSearch;
		private ImageButton _btnVoiceSearch;
		private ImageButton _btnClear;
		private TabLayout _tabLayout;
		private ViewPagerAdapter _adapter;
		private RecyclerView _rvSearchResults;
		private ViewPager _viewPager;

		#endregion

		private const string MICROPHONE_EXIST = "android.hardware.microphone";
		/// <summary>
		/// Decides whether the voice button comes back when the field is emptied or focused.
		/// </summary>
		private bool _microphoneEnabled;

		/// <summary>
		/// Kept even when the pager is missing or the index is out of range; InitTabs applies it
		/// again later.
		/// </summary>
		private int _selectedPageIndex;

		private SearchResultsAdapter _searchAdapter;

		/// <summary>
		/// Request code for the speech recognizer. The activity is started through the parent
		/// fragment, so that fragment receives the result under this code.
		/// </summary>
		private readonly int VOICE = 10;

		public WordListView()
		{
		}

		public WordListView(int selectedPageIndex)
		{
			_selectedPageIndex = selectedPageIndex;
		}

		public static WordListPagerFragment NewInstance(int selectedPageIndex = -1)
		{
			return new WordListPagerFragment(selectedPageIndex);
		}

		protected override ExtendedMvxTabLayoutPresentationAttribute GetTabPresentationAttribute(MvxViewModelRequest request)
		{
			var attrib = base.GetTabPresentationAttribute(request);

			attrib.Icon = WordOfTheDay.Droid.Resource.Drawable.ic_tab_words;
			attrib.Tag = TAG;

			return attrib;
		}

		/// <summary>
		/// The index is always stored, but the pager moves only when it exists, the index is within
		/// the adapter's count and it differs from the current page. With three pages, 2 moves the
		/// pager from page 0, while -1 or 3 is stored and ignored.
		/// </summary>
		public void SetPageIndex(int pageIndex)
		{
			_selectedPageIndex = pageIndex;

			if (_viewPager != null && _adapter != null)
				if (_selectedPageIndex >= 0 && _selectedPageIndex < _adapter.Count)
					if (_selectedPageIndex != _viewPager.CurrentItem)
					{
						_viewPager.CurrentItem = _selectedPageIndex;
					}
		}

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
		}

		/// <summary>
		/// On resume, pause and each hide or show, the keyboard is hidden; on resume and show,
		/// focus is also requested for the pager.
		/// </summary>
		public override void OnResume()
		{
			base.OnResume();

			if (_viewPager != null)
				_viewPager.RequestFocus();

			(base.ParentFragment as MainScreenView)?.HideKeyboard();
		}

		public override void OnPause()
		{
			(base.ParentFragment as MainScreenView)?.HideKeyboard();

			base.OnPause();
		}

		public override void OnHiddenChanged(bool hidden)
		{
			base.OnHiddenChanged(hidden);

			if (hidden)
			{
				(base.ParentFragment as MainScreenView)?.HideKeyboard();
			}
			else
			{
				if (_viewPager != null)
					_viewPager.RequestFocus();

				(base.ParentFragment as MainScreenView)?.HideKeyboard();
			}
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			var result = inflater.Inflate(Resource.Layout.fragment_word_list, container, false);

			if (base.Activity != null)
				base.Activity.Title = string.Empty;

			_textSearch = result.FindViewById<EditText>(Resource.Id.textSearch);
			_btnVoiceSearch = result.FindViewById<ImageButton>(Resource.Id.buttonVoiceSearch);
			_btnClear = result.FindViewById<ImageButton>(Resource.Id.buttonClear);
			_tabLayout = result.FindViewById<TabLayout>(Resource.Id.tabs);
			_rvSearchResults = result.FindViewById<RecyclerView>(Resource.Id.rvSearchResults);
			_viewPager = result.FindViewById<ViewPager>(Resource.Id.viewpager);

			// Text that is only whitespace counts as empty and restores the tab view. Exceptions
			// here are written to the console and not rethrown.
			_textSearch.TextChanged += (sender, e) =>
			{
				try
				{
					var text = e.Text.ToString();

					if (!string.IsNullOrWhiteSpace(text))
					{
						_btnVoiceSearch.Visibility = ViewStates.Gone;
						_btnClear.Visibility = ViewStates.Visible;
						_tabLayout.Visibility = ViewStates.Gone;
						_viewPager.Visibility = ViewStates.Gone;
						_rvSearchResults.Visibility = ViewStates.Visible;
						// _searchAdapter is assigned only after the word repository load in
						// OnViewCreated, which then searches for the text typed so far.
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
				}
				catch (Exception ex)
				{
					Console.WriteLine(ex);
				}
			};

			// Gaining focus makes the field opaque, clears its hint and goes back to results mode
			// if text remains. Losing focus dims the field to 0.3, restores the localized hint and
			// shows the tabs again, but it keeps the text and the adapter's filter.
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
					_textSearch.Hint = Wotd.Shared.Localization.Get("search");
					_rvSearchResults.Visibility = ViewStates.Gone;
					_tabLayout.Visibility = ViewStates.Visible;
					_viewPager.Visibility = ViewStates.Visible;
				}
			};

			_btnClear.Click += (sender, e) =>
			{
				ClearSearchField();
			};

			// The voice button works only on a device with a microphone.
			if (Context?.PackageManager?.HasSystemFeature(MICROPHONE_EXIST) == true)
			{
				_microphoneEnabled = true;

				_btnVoiceSearch.Click += (sender, e) =>
				{
					// The request asks for free-form speech, 1500 ms of silence to end input, a
					// 15000 ms minimum input length and at most one result.
					var voiceIntent = new Intent(RecognizerIntent.ActionRecognizeSpeech);
					voiceIntent.PutExtra(RecognizerIntent.ExtraLanguageModel, RecognizerIntent.LanguageModelFreeForm);
					voiceIntent.PutExtra(RecognizerIntent.ExtraPrompt, Wotd.Shared.Localization.Get("speak_now"));
					voiceIntent.PutExtra(RecognizerIntent.ExtraSpeechInputCompleteSilenceLengthMillis, 1500);
					voiceIntent.PutExtra(RecognizerIntent.ExtraSpeechInputPossiblyCompleteSilenceLengthMillis, 1500);
					voiceIntent.PutExtra(RecognizerIntent.ExtraSpeechInputMinimumLengthMillis, 15000);
					voiceIntent.PutExtra(RecognizerIntent.ExtraMaxResults, 1);

					// Uses the first two characters of the locale's language code, for example
					// "en". Substring throws if the code is shorter than two characters.
					var languageCode = ApplicationOptions.Current.Locale.Language.Substring(0, 2);

					voiceIntent.PutExtra(RecognizerIntent.ExtraLanguage, languageCode);
					voiceIntent.PutExtra(RecognizerIntent.ExtraLanguagePreference, languageCode);
					voiceIntent.PutExtra(RecognizerIntent.ExtraOnlyReturnLanguagePreference, languageCode);
					ParentFragment.StartActivityForResult(voiceIntent, VOICE);
				};
			}
			else
			{
				_microphoneEnabled = false;
				_btnVoiceSearch.Visibility = ViewStates.Gone;
			}
			return result;
		}

		/// <summary>
		/// Runs as async void, so the view is shown while the words load. Until the load finishes,
		/// _searchAdapter is null and typing only switches visibility. The tabs are built before
		/// the first await.
		/// </summary>
		public override async void OnViewCreated(View view, Bundle savedInstanceState)
		{
			base.OnViewCreated(view, savedInstanceState);

			InitTabs();

			var repo = await WordRepository.Create(ApplicationOptions.Current);
			var words = (await repo.GetActiveAsync()).OrderBy(i => i.ClearName).ToList();

			_searchAdapter = new SearchResultsAdapter(words);
			if (!string.IsNullOrWhiteSpace(_textSearch.Text))
				_searchAdapter.Set(_textSearch.Text);

			_rvSearchResults.SetAdapter(_searchAdapter);

			_searchAdapter.ItemClick += (sender, e) => { OnSearchItemClick(sender, e); };

			_rvSearchResults.SetLayoutManager(new LinearLayoutManager(this.Context, RecyclerView.Vertical, false));
		}

		/// <summary>
		/// Setting Text raises TextChanged, which switches the view to results mode. A null or
		/// empty result leaves the field unchanged.
		/// </summary>
		public void SetVoiceSearchResult(string text)
		{
			if (!string.IsNullOrEmpty(text))
			{
				_textSearch.Text = text;
				_textSearch.RequestFocus();
			}
		}

		private void ClearSearchField()
		{
			if (_textSearch != null)
			{
				_textSearch.Text = string.Empty;
			}

			if (_viewPager != null)
				_viewPager.RequestFocus();

			(base.ParentFragment as MainScreenView)?.HideKeyboard();
		}

		private void InitTabs()
		{
			// Setup runs on the UI thread only when the fragment has an activity; with no
			// activity, neither the pager nor the tabs are built.
			base.Activity?.RunOnUiThread(() =>
			{
				if (_viewPager != null)
				{
					SetupViewPager(_viewPager);

					// The tabs are linked to the pager and labelled only when the adapter holds
					// fragments.
					if (_tabLayout != null && _adapter != null && _adapter.HasFragments)
					{
						_tabLayout.SetTabTextColors(ContextCompat.GetColor(this.Context, Resource.Color.tabtextcolor), ContextCompat.GetColor(this.Context, Resource.Color.ligth_brown));
						_tabLayout.Visibility = ViewStates.Visible;
						_tabLayout.SetupWithViewPager(_viewPager);
						SetupTabs(_tabLayout);
					}

					// Applies an index requested before the pager existed, such as a widget's page
					// request.
					SetPageIndex(_selectedPageIndex);
				}
			});
		}

		private void OnSearchItemClick(object sender, ClickParameters e)
		{
			var screen = base.ParentFragment as MainScreenView;

			if (screen != null && _searchAdapter != null)
			{
				// The date is read before the field is cleared. Clearing sets the text to empty,
				// and TextChanged then calls Clear on the adapter, after which the position no
				// longer points at the clicked item.
				var date = _searchAdapter.FindItemDate(e.Position);
				ClearSearchField();
				// The date change is started and not awaited.
				screen.SetCurrentDate(date).Forget();
			}
		}

		private void SetupViewPager(ViewPager viewPager)
		{
			_adapter = new ViewPagerAdapter(base.ChildFragmentManager);
			_adapter.AddFragment(WordsListFragment.NewInstance((int)WordListType.Top), string.Empty);
			_adapter.AddFragment(WordsListFragment.NewInstance((int)WordListType.Popular), string.Empty);
			_adapter.AddFragment(WordsListFragment.NewInstance((int)WordListType.Favorites), string.Empty);

			// A limit equal to the page count, 3 here, keeps every list page alive when it is off
			// screen.
			viewPager.OffscreenPageLimit = _adapter.Count;
			viewPager.Adapter = _adapter;
		}

		private void SetupTabs(TabLayout tabLayout)
		{
			if (tabLayout != null)
			{
				// Tab positions 0, 1 and 2 follow the order in which SetupViewPager adds the Top,
				// Popular and Favorites pages.
				tabLayout.GetTabAt(0)?.SetText(Wotd.Shared.Localization.Get("all_words"));
				tabLayout.GetTabAt(1)?.SetText(Wotd.Shared.Localization.Get("popular_words"));
				tabLayout.GetTabAt(2)?.SetText(Wotd.Shared.Localization.Get("favorites"));
			}
		}
	}
}
