/*
 * Holds one letter-header row of a word list: it shows the letter and reports taps with ItemId -1,
 * so they can be told apart from word rows.
 */
using System;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;

namespace WordOfTheDay.Droid.Fragments
{
    public class WordUnitHeaderViewHolder : RecyclerView.ViewHolder
    {
        private TextView _textLetter;

        public WordUnitHeaderViewHolder(View itemView, Action<ClickParameters> listener) : base(itemView)
        {
            _textLetter = itemView.FindViewById<TextView>(Resource.Id.text_letter);
            // LayoutPosition is read when the tap happens, so it is the row's position at that
            // moment.
            itemView.Click += (sender, e) => listener(new ClickParameters { Position = LayoutPosition, ItemId = -1 });
        }

        public void Bind(string letter)
        {
            _textLetter.Text = letter;
        }
    }
}
