/*
 * Filters a preloaded word list by a typed prefix and shows the matches in a RecyclerView, one
 * WordUnitItemViewHolder per word. Set replaces the visible list and Clear empties it, and each
 * then tells the RecyclerView to redraw. Taps from holders are forwarded through ItemClick with
 * the holder's position, which FindItemDate turns back into that word's date.
 */
using System;
using System.Collections.Generic;
using AndroidX.RecyclerView.Widget;
using Android.Views;
using System.Linq;
using Wotd.Shared;

namespace WordOfTheDay.Droid.Fragments
{
    public class SearchResultsAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// Full list that every search runs against; Set never changes it and only replaces _items.
        /// </summary>
        private List<Word> _allWords;
        private List<Word> _items = new List<Word>();

        public SearchResultsAdapter()
        {
        }
        public event EventHandler<ClickParameters> ItemClick;

        public SearchResultsAdapter(List<Word> allWords)
        {
            _allWords = allWords;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            return new WordUnitItemViewHolder(LayoutInflater.From(parent.Context)
                .Inflate(Resource.Layout.word_unit_item_view, parent, false),
                OnClick);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var item = Find(position);
            if (item != null)
                (holder as WordUnitItemViewHolder).Bind(item);
        }

        public override int ItemCount => _items.Count;

        public void Set(string searchQuery)
        {
            if (!string.IsNullOrEmpty(searchQuery))
            {
                // Matches on ClearName first, ignoring case; Name prefixes are tried only when no
                // ClearName matches, so one query never mixes results from both fields.
                _items = _allWords.Where(i => i.ClearName.StartsWith(searchQuery, StringComparison.OrdinalIgnoreCase)).ToList();
                if (!_items.Any())
                    _items = _allWords.Where(i => i.Name.StartsWith(searchQuery, StringComparison.OrdinalIgnoreCase)).ToList();
            }
            else
            {
                _items = new List<Word>();
            }

            // Set always ends here, even when the list is unchanged, so the RecyclerView
            // re-queries ItemCount and rebinds every row.
            NotifyDataSetChanged();
        }

        public void Clear()
        {
            _items.Clear();
            NotifyDataSetChanged();
        }

        private Word Find(int position)
        {
            // Skip plus FirstOrDefault returns null past the end instead of throwing, and
            // OnBindViewHolder skips binding in that case.
            return _items.Skip(position).FirstOrDefault();
        }

        public DateTime FindItemDate(int position)
        {
            return _items.Skip(position).FirstOrDefault().Date;
        }

        private void OnClick(ClickParameters clickParameters) => ItemClick?.Invoke(this, clickParameters);
    }
}
