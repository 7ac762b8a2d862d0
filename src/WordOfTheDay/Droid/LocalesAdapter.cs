/*
 * Spinner adapter over a list of LocaleViewModel. Positions double as item ids, and each row is a
 * TextView showing the item's ToString text with 8dp vertical and 16dp horizontal padding.
 */
using System.Collections.Generic;
using Android.Util;
using Android.Views;
using Android.Widget;
using WordOfTheDay.Shared.Models;

namespace WordOfTheDay.Droid
{
    /// <summary>
    /// Spinner rows for the card languages; GetItem returns the LocaleViewModel itself.
    /// </summary>
    public class LocalesAdapter : BaseAdapter
    {
        readonly List<LocaleViewModel> _items;
        readonly Android.Content.Res.Resources _res;

        public LocalesAdapter(List<LocaleViewModel> items, Android.Content.Res.Resources res)
        {
            _items = items;
            _res = res;
        }

        public override int Count => _items.Count;

        public override Java.Lang.Object GetItem(int position) => _items[position];

        public override long GetItemId(int position) => position;

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A recycled view is reused only when it is a TextView, otherwise a new one is made.
            // Padding is set again either way.
            var text = convertView as TextView ?? new TextView(parent.Context);
            var padding = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 8, _res.DisplayMetrics);
            text.SetPadding(padding * 2, padding, padding * 2, padding);
            text.Text = _items[position].ToString();
            return text;
        }
    }
}
