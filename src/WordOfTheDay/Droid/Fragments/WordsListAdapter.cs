/*
 * Turns a word list into RecyclerView rows for one tab and, through IStickyHeader, tells a
 * sticky-header decoration where each letter header sits. The Top type gives a flat list of word
 * rows. Every other type groups words by the first character of Name, and each group becomes a
 * header row followed by its words. GetItemViewType reports a row's WordListItemType,
 * OnCreateViewHolder turns that type into the matching holder, and OnBindViewHolder fills it. Taps
 * from either holder kind reach ItemClick with the row position.
 */
using System;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using WordOfTheDay.Droid.Adapters;
using System.Collections.Generic;
using Wotd.Shared;
using System.Linq;
using Android.Widget;
using SearchPredicate = System.Predicate<WordOfTheDay.Droid.Fragments.WordListItem>;
using WordOfTheDay.Droid.Core;

namespace WordOfTheDay.Droid.Fragments
{
    /// <summary>
    /// One row: Type tells header from word, and Entity holds either the header character or the
    /// Word itself.
    /// </summary>
    public class WordListItem
    {
        public WordListItemType Type { get; set; }
        public Object Entity { get; set; }
    }

    public class WordsListAdapter : BaseRecyclerAdapter, IStickyHeader
    {
        private List<WordListItem> _items;

        public event EventHandler<ClickParameters> ItemClick;

        public WordsListAdapter(List<Word> data, WordListType listType)
        {
            _items = new List<WordListItem>();
            // For Top the rows keep the order of the data they were given, with no headers, so
            // GetHeaderPositionForItem returns -1 for every row.
            if (listType == WordListType.Top)
            {
                foreach (var item in data)
                    _items.Add(new WordListItem { Type = WordListItemType.Item, Entity = item });
            }
            else
            {
                // GroupBy keeps groups in the order their first word appears in data. For example,
                // data Apple, Bear, Ant becomes group A with Apple and Ant, then group B with
                // Bear.
                foreach (var wordGroup in data.Select((x, i) => new
                {
                    Index = i,
                    x
                }).GroupBy(i => i.x.Name[0].ToString()).Select(x => x.Select(v => v.x).OrderByDescending(n => n.Name).ToList()).ToList())
                {
                    if (wordGroup.Any())
                    {
                        _items.Add(new WordListItem
                        {
                            Type = WordListItemType.Header,
                            Entity = wordGroup.First().ClearName[0],
                        });

                        // Words under each header are listed by ClearName, whatever order the
                        // group was in.
                        foreach (var item in wordGroup.OrderBy(i => i.ClearName))
                            _items.Add(new WordListItem { Type = WordListItemType.Item, Entity = item });
                    }
                }
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // viewType is the int that GetItemViewType returned for the row, so each row type gets
            // its own layout and holder class.
            switch (viewType)
            {
                case (int)WordListItemType.Header:
                    return new WordUnitHeaderViewHolder(LayoutInflater.From(parent.Context)
                        .Inflate(Resource.Layout.word_unit_header_view, parent, false),
                        OnClick);

                case (int)WordListItemType.Item:
                    return new WordUnitItemViewHolder(LayoutInflater.From(parent.Context)
                        .Inflate(Resource.Layout.word_unit_item_view, parent, false),
                        OnClick);
            }

            return null;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var item = Find(position);
            if (item != null)
            {
                switch (item.Type)
                {
                    case WordListItemType.Header:
                        (holder as WordUnitHeaderViewHolder).Bind(item.Entity.ToString());
                        break;

                    case WordListItemType.Item:
                        var word = item.Entity as Word;
                        (holder as WordUnitItemViewHolder).Bind(word);
                        break;
                }
            }
        }

        public override int ItemCount => _items.Count;

        public override int GetItemViewType(int position)
        {
            // Positions outside the list are passed to the base class rather than indexed.
            if (position >= 0 && position <= _items.Count - 1)
                return (int)_items[position].Type;

            return base.GetItemViewType(position);
        }

        /// <summary>
        /// For a header row the bubble shows its letter; for a word row it shows the first
        /// character of ClearName, or an empty string when ClearName is empty.
        /// </summary>
        public override string GetTextToShowInBubble(int position)
        {
            if (position >= 0 && position <= _items.Count - 1)
            {
                var item = _items[position];

                switch (item.Type)
                {
                    case WordListItemType.Header:
                        return item.Entity.ToString();

                    case WordListItemType.Item:
                        if (item.Entity is Word word)
                            return word.ClearName.Length > 0 ? word.ClearName[0].ToString() : string.Empty;
                        break;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Indexes directly, so unlike SearchResultsAdapter's lookup it returns no null for a
        /// position past the end.
        /// </summary>
        public WordListItem Find(int position) => _items[position];

        private void OnClick(ClickParameters clickParameters) => ItemClick?.Invoke(this, clickParameters);

        /// <summary>
        /// Searches backward from itemPosition down to 0 for the nearest header and returns -1 when
        /// none comes before it, e.g. item rows 1 to 3 under header 0 all map to 0.
        /// </summary>
        public int GetHeaderPositionForItem(int itemPosition)
        {
            return _items.FindLastIndex(itemPosition, new SearchPredicate(
                i => i.Type == WordListItemType.Header));
        }

        public int GetHeaderLayout(int headerPosition)
        {
            // Sticky headers reuse the same layout as inline header rows, so BindHeaderData can
            // find text_letter in them.
            return Resource.Layout.word_unit_header_view;
        }

        public void BindHeaderData(View header, int headerPosition)
        {
            var headerView = header.FindViewById<TextView>(Resource.Id.text_letter);
            if (headerView != null)
            {
                var data = _items[headerPosition];
                // headerPosition is expected to point at a header row, as GetHeaderPositionForItem
                // returns, since its Entity is printed as the letter.
                headerView.Text = data.Entity.ToString();
            }
        }

        public bool IsHeader(int itemPosition) => _items[itemPosition].Type == WordListItemType.Header;
    }
}
