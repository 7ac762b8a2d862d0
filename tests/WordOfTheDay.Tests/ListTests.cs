/*
 * Drives a launched app through its list tab, search, voice search and calendar with text commands
 * on a Phone, and checks the dumped screen text against words from the Server snapshot; the last
 * two tests build adapters directly, with no device. Most device tests start from Reopened, which
 * runs a first launch until the earliest word has loaded, then launches again on the same data
 * directory with chosen favourite IDs and opens bottom tab 1. Rows reads a view's children from
 * the dump by indentation, and Row builds the expected lines in the same format, so both must stay
 * in step with the dump layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Host;
using Android.Runtime;
using Android.Views.InputMethods;
using AndroidX.Fragment.App;
using WordOfTheDay.Droid.Core;
using WordOfTheDay.Droid.Core.Mvvm.Views;
using WordOfTheDay.Droid.Fragments;
using Wotd.Shared;
using Xunit;
using static WordOfTheDay.Tests.TestDevice;

namespace WordOfTheDay.Tests
{
    public class ListTests
    {
        /// <summary>
        /// Evaluated on each use; word dates are compared through .Date, so only the calendar day
        /// matters.
        /// </summary>
        static DateTime Today => DateTime.Today;
        /// <summary>
        /// Words dated today or earlier; later words, such as tomorrow's, are left out, as the list
        /// pages are expected to leave them out.
        /// </summary>
        static List<WordsApi.Word> Active => Server.Snapshot().Words.Where(w => w.Date.Date <= Today).ToList();
        /// <summary>
        /// Single throws unless exactly one snapshot word has this exact name, so every name used
        /// below must occur once in the server data.
        /// </summary>
        static WordsApi.Word Named(string name) => Server.Snapshot().Words.Single(w => w.Name == name);

        /// <summary>The app synced all words on its first run and is opened again (the lists load once, when it starts).</summary>
        static Phone Reopened(params int[] favourites)
        {
            var phone = LaunchMain();
            var first = Server.Snapshot().Words.Min(w => w.Date.Date);
            // The first word date equal to the server's earliest date is the signal that the first
            // sync finished; without this wait the relaunch could find no stored words.
            Assert.True(phone.RunUntil(() => MainScreen(phone).FirstWordDate == first, 20000));
            phone.Settle();
            // Reusing DataDir keeps the synced words, and favourites are written in the pre-launch
            // callback because setting them after start would not reach the already loaded lists.
            var again = LaunchMain(phone.DataDir, _ => Settings.FavoriteWordIds = favourites.ToList());
            again.Execute("tab mainToolbarBottom 1");
            return again;
        }

        /// <summary>The lines the screen shows inside the shown view ID (its rows), trimmed.</summary>
        static List<string> Rows(string screen, string id)
        {
            var lines = screen.Split('\n');
            // Finds the first line whose trimmed text equals the ID; a missing ID returns null, so
            // a caller's assert then fails on null.
            int i = Array.FindIndex(lines, l => l.Trim() == id);
            if (i < 0) return null;
            // depth is the count of leading whitespace characters on the ID's line.
            int depth = lines[i].Length - lines[i].TrimStart().Length;
            // Keeps the following lines indented deeper than the ID and stops at the first one
            // that is not; e.g. with the ID at depth 2, lines at depth 4 and 6 are taken and a
            // line at depth 2 ends the list.
            return lines.Skip(i + 1).TakeWhile(l => l.Length - l.TrimStart().Length > depth).Select(l => l.Trim()).ToList();
        }

        /// <summary>
        /// Two dump lines per word; e.g. a word with 3 likes and no star gives its text_word line
        /// and "text_liked_by_count: 3 [ic_star]".
        /// </summary>
        static string[] Row(WordsApi.Word w, bool star = false) =>
            new[] { "text_word: " + w.Name, $"text_liked_by_count: {w.LikesCount} [{(star ? "ic_star_selected" : "ic_star")}]" };

        static void AssertHomeShows(Phone phone, WordsApi.Word word)
        {
            // The screen dump is the failure message; the date check below tells apart the shown
            // day, not just the shown name.
            Assert.True(phone.RunUntil(() => Text(phone, "text_word") == word.Name, 5000), phone.Screen());
            Assert.Equal(word.Date.Date, MainScreen(phone).CurrentWordDate);
        }

        [Fact]
        public void ListPagesShowAllWordsByNameThePopularOnesByLetterAndAnEmptyFavouritesPlaceholder()
        {
            var tomorrow = Server.Snapshot().Words.Single(w => w.Date.Date == Today.AddDays(1));
            var phone = Reopened(tomorrow.Id);

            var all = Rows(phone.Screen(), "recyclerView");
            // The All page is flat: every active word sorted by name, two lines each, with no
            // letter headers.
            Assert.Equal(Active.OrderBy(w => w.Name).SelectMany(w => Row(w)), all);

            var popular = Rows(phone.Execute("tab tabs 1"), "recyclerView");
            // The Popular page is expected to hold the 100 most-liked active words at most.
            var items = Active.OrderByDescending(w => w.LikesCount).Take(100).ToList();
            // Lines other than like counts are one word line per item plus one header per distinct
            // first letter, so no letter group may be split.
            Assert.Equal(items.Count + items.Select(w => w.Name[0]).Distinct().Count(), popular.Count(r => !r.StartsWith("text_liked")));
            Assert.Equal("text_letter: " + items[0].Name[0], popular[0]);
            string letter = null;
            // Each word line must start with the letter of the most recent header above it.
            foreach (var r in popular)
                if (r.StartsWith("text_letter: ")) letter = r.Substring(13);
                else if (r.StartsWith("text_word: ")) Assert.StartsWith(letter, r.Substring(11));
            Assert.Equal(popular.Where(r => r.StartsWith("text_letter")).Distinct().Count(), popular.Count(r => r.StartsWith("text_letter")));
            // No star is selected here because the only favourite is tomorrow's word, which is not
            // active.
            Assert.DoesNotContain("[ic_star_selected]", string.Join(" ", popular));

            // The only favourite is tomorrow's word, not shown yet: the page shows its placeholder instead of the list.
            var screen = phone.Execute("tab tabs 2");
            Assert.Equal(new[] { "-: No favourite words yet." }, Rows(screen, "favouriteDefaultContainer"));
            Assert.Null(phone.Find("recyclerView"));
            // Assert.Single with a value requires exactly one viewPager row equal to textSearch.
            Assert.Single(Rows(screen, "viewPager"), "textSearch");
        }

        [Fact]
        public void TappingAWordRowShowsItOnHomeWhileAHeaderRowDoesNothing()
        {
            var snoke = Named("snoke");
            var phone = Reopened(snoke.Id);

            var favourites = Rows(phone.Execute("tab tabs 2"), "recyclerView");
            // The favourites page groups too: a header for "s", then the word with a selected
            // star.
            Assert.Equal(Row(snoke, star: true).Prepend("text_letter: s"), favourites);
            // Row 0 is the header; tapping it must leave the list open, which the tabs still being
            // found shows.
            phone.Execute("row recyclerView 0");
            Assert.NotNull(phone.Find("tabs"));
            phone.Execute("row recyclerView 1");
            AssertHomeShows(phone, snoke);
        }

        [Fact]
        public void SearchListsWordsByPrefixAndATappedResultShowsOnHomeWithTheFieldClearedAndTheKeyboardDown()
        {
            var phone = Reopened();
            // The input method service tells whether the soft keyboard is taking text.
            var keyboard = (InputMethodManager)phone.Application.GetSystemService(Context.InputMethodService);

            phone.Execute("tap textSearch");
            Assert.True(keyboard.IsAcceptingText);
            // Upper-case "CL" finds the lower-case word, so the match ignores case.
            var screen = phone.Execute("type textSearch CL");
            Assert.Equal(Row(Named("clémber")), Rows(screen, "rvSearchResults"));
            Assert.Null(phone.Find("tabs"));
            Assert.Null(phone.Find("viewpager"));

            // The text is set straight on the UI thread; a whitespace-only query must close the
            // results and bring back the tabs and pager, just as an empty one would.
            phone.Run(() => ((Android.Widget.EditText)phone.Find("textSearch")).Text = "  ");
            phone.Settle();
            Assert.Null(phone.Find("rvSearchResults"));
            Assert.NotNull(phone.Find("tabs"));
            Assert.NotNull(phone.Find("viewpager"));

            var glimber = Named("glimber");
            phone.Execute("type textSearch gLi");
            Assert.Equal(Row(glimber), Rows(phone.Screen(), "rvSearchResults"));
            phone.Execute("row rvSearchResults 0");
            AssertHomeShows(phone, glimber);
            // Opening a result must also hide the keyboard, and coming back to the list tab shows
            // the search field emptied.
            Assert.False(keyboard.IsAcceptingText);
            phone.Execute("tab mainToolbarBottom 1");
            Assert.Equal("", Text(phone, "textSearch"));
            Assert.NotNull(phone.Find("tabs"));
        }

        [Fact]
        public void VoiceSearchAsksTheRecognizerAndItsAnswerFillsTheSearch()
        {
            var phone = Reopened();

            phone.Execute("tap buttonVoiceSearch");
            // The last started intent is the speech recognizer request: English and a single
            // result.
            var intent = phone.StartedIntents.Last();
            Assert.Equal("android.speech.action.RECOGNIZE_SPEECH", intent.Action);
            Assert.Equal("en", intent.GetStringExtra("android.speech.extra.LANGUAGE"));
            Assert.Equal(1, intent.GetIntExtra("android.speech.extra.MAX_RESULTS", 0));

            // The recognizer's answer fills the search field and runs the search at once,
            // replacing the tabs with results.
            var screen = phone.Execute("speak Half");
            Assert.Equal("Half", Text(phone, "textSearch"));
            Assert.Equal(Row(Named("half-glim")), Rows(screen, "rvSearchResults"));
            Assert.Null(phone.Find("tabs"));
        }

        [Fact]
        public void CalendarOffersFirstWordDateToTomorrowFromMondayFollowsTheDateAndPicksDays()
        {
            var phone = Reopened();
            var main = MainScreen(phone);
            var first = Server.Snapshot().Words.Min(w => w.Date.Date);
            // Formats dates as the calendar dump prints them.
            string Day(DateTime d) => d.ToString("yyyy-MM-dd");

            phone.Execute("tab mainToolbarBottom 2");
            // The first dump line gives the shown month, the pickable range from the first word
            // date to tomorrow, Monday as week start and today selected.
            Assert.StartsWith($"month of {Day(Today)}, days {Day(first)}..{Day(Today.AddDays(1))}, weeks start on Monday, selected {Day(Today)}\n",
                phone.Execute("day calendarCalendarView"));
            // The day before the first word is refused.
            Assert.StartsWith(Day(first.AddDays(-1)) + " cannot be picked", phone.Execute("day calendarCalendarView " + Day(first.AddDays(-1))));

            // The word is looked up on the server by date, then again in the snapshot by name to
            // check both name and date on home.
            var picked = Server.FindByDate(Today.AddDays(-3));
            phone.Execute("day calendarCalendarView " + Day(picked.Date));
            AssertHomeShows(phone, Named(picked.Name));

            // A word opened from the list moves the calendar's selection.
            var glimber = Named("glimber");
            phone.Execute("tab mainToolbarBottom 1");
            phone.Execute("type textSearch glimber");
            phone.Execute("row rvSearchResults 0");
            AssertHomeShows(phone, glimber);
            phone.Execute("tab mainToolbarBottom 2");
            // Only the first dump line is checked; it must end with the date of the word opened
            // from search.
            Assert.EndsWith("selected " + Day(glimber.Date), phone.Execute("day calendarCalendarView").Split('\n')[0]);

            phone.Execute("tap calendar_today_screen_today");
            AssertHomeShows(phone, Named(Server.FindByDate(Today).Name));

            phone.Execute("tab mainToolbarBottom 2");
            phone.Execute("tap calendar_random_button");
            // InRange is inclusive, so any date from the first word through tomorrow is accepted.
            Assert.InRange(main.CurrentWordDate, first, Today.AddDays(1));
        }

        [Theory]
        [InlineData("HALF", "half-glim")]        // clear names, any case; a name match is not added
        [InlineData("half-", "half-glim,half-moon")] // no clear name starts so: the names
        [InlineData("", "")]
        public void SearchMatchesClearNamePrefixesElseNamePrefixes(string query, string expected)
        {
            // Dates are today, yesterday and two days back, one per word, so each adapter position
            // maps back to a single word; half-moon's clear name differs from its name.
            var words = new[] { ("half-glim", "halfglim"), ("half-moon", "moon"), ("glimber", "glimber") }
                .Select((w, i) => new Word { Name = w.Item1, ClearName = w.Item2, Date = Today.AddDays(-i) }).ToList();
            var adapter = new Droid.Core.Mvvm.Views.SearchResultsAdapter(words);

            adapter.Set(query);

            // Trace: "HALF" matches only the clear name halfglim; for "half-" no clear name
            // matches, so names give half-glim and half-moon in list order; "" gives nothing.
            var found = Enumerable.Range(0, adapter.ItemCount).Select(i => words.Single(w => w.Date == adapter.FindItemDate(i)).Name);
            Assert.Equal(expected, string.Join(",", found));
        }

        [Fact]
        public void PopularAndFavouriteListsGroupByTheNamesFirstLetterWhileAllIsFlat()
        {
            // Unsorted names with mixed case, so grouping by letter and case can be seen.
            var words = new[] { "beta", "alpha", "Apple", "bravo" }.Select(n => new Word { Name = n, ClearName = n }).ToList();
            string Show(WordListType type)
            {
                var adapter = new WordsListAdapter(words, type);
                // Header rows print as "#" plus their entity; word rows print the name.
                return string.Join(",", Enumerable.Range(0, adapter.ItemCount).Select(adapter.Find)
                    .Select(r => r.Type == WordListItemType.Header ? "#" + r.Entity : ((Word)r.Entity).Name));
            }

            // Groups follow the order in which a first letter first appears and are
            // case-sensitive: bravo joins beta under b, while alpha and Apple get separate a and A
            // headers.
            Assert.Equal("#b,beta,bravo,#a,alpha,#A,Apple", Show(WordListType.Popular));
            Assert.Equal("#b,beta,bravo,#a,alpha,#A,Apple", Show(WordListType.Favorites));
            // Top keeps the input order with no headers.
            Assert.Equal("beta,alpha,Apple,bravo", Show(WordListType.Top));
        }
    }
}
