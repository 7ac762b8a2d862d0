/*
 * A RecyclerView adapter that filters a fixed list of words by a search prefix and shows the
 * matches in word item view holders. Set replaces the visible items and refreshes the list. Clicks
 * from the holders are relayed as ItemClick events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WordOfTheDay.Droid.Core.Extensions;
using AndroidX.RecyclerView.Widget;
using WordOfTheDay.Droid.Fragments;
using Android.Views;
using WOTD.Shared;
using Word = Wotd.Shared.Word;

namespace WordOfTheDay.Droid.Core.Mvvm.Views
{
	public class SearchResultsAdapter : RecyclerView.Adapter
    {
	    /// <summary>
	    /// Set with a non-empty query needs this list, which only the list constructor provides.
	    /// </summary>
	    private List<Word> _allWords;
	    private List<Word> _items = new List<Word>();

        public SearchResultsAdapter()
        {
        }

        public SearchResultsAdapter(List<Word> allWords)
        {
	        _allWords = allWords;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
	        return new WordUnitItemViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.vh_word_unit, parent, false),
				OnClick);
        }

        /// <summary>
        /// Find yields null past the end of the items, in which case the holder isn't bound.
        /// </summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
	        var model = Find(position);
	        if (model != null)
	        {
		        (holder as WordUnitItemViewHolder).Bind(model);
	        }
        }

        public override int ItemCount => _items.Count;

        public void Set(string searchQuery)
        {
	        if (!string.IsNullOrEmpty(searchQuery))
	        {
		        // A case-insensitive prefix match on ClearName comes first; only if nothing
		        // matches is Name tried. For example, "ab" matches "Abacus" but not "cab".
		        _items = _allWords.Where(i => i.ClearName.StartsWith(searchQuery, StringComparison.OrdinalIgnoreCase)).ToList();
		        if (!_items.Any())
		        {
			        _items = _allWords.Where(i => i.Name.StartsWith(searchQuery, StringComparison.OrdinalIgnoreCase)).ToList();
		        }
	        }
	        else
	        {
		        // An empty or null query shows no results, not all words.
		        _items = new List<Word>();
	        }

			NotifyDataSetChanged();
        }

        public void Clear()
        {
	        // Clears only the current result list; _allWords is untouched.
	        _items.Clear();
	        NotifyDataSetChanged();
        }

        Word Find(int position)
        {
	        return _items.Skip(position).FirstOrDefault();
        }

        public DateTime FindItemDate(int position)
        {
	        // The position must lie within the current items, since FirstOrDefault returns null
	        // beyond them.
	        return _items.Skip(position).FirstOrDefault().Date;
        }

        public event EventHandler<ClickParameters> ItemClick;

        /// <summary>
        /// Passed to each view holder as its click callback.
        /// </summary>
        void OnClick(ClickParameters clickParameters)
        {
            ItemClick?.Invoke(this, clickParameters);
        }

    }
}
