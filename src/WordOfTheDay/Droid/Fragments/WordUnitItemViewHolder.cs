/*
 * Binds one word row in a RecyclerView: the name, the likes count, and a star icon that is filled
 * when the word's id is in Settings.FavoriteWordIds, tinted gray. A tap on the row reports its
 * position through the listener passed in.
 */
using System;

using Android.Views;
using Android.Widget;
using Wotd.Shared;
using Android.Graphics;
using AndroidX.RecyclerView.Widget;

namespace WordOfTheDay.Droid.Fragments
{
    public class WordUnitItemViewHolder : RecyclerView.ViewHolder
    {
        TextView _textWord;
        TextView _textLikesCount;

        public WordUnitItemViewHolder(View itemView, Action<ClickParameters> listener) : base(itemView)
        {
            _textWord = itemView.FindViewById<TextView>(Resource.Id.text_word);
            _textLikesCount = itemView.FindViewById<TextView>(Resource.Id.text_liked_by_count);

            // LayoutPosition is read when the tap happens, so a recycled holder reports its
            // current row, not the one it was created for.
            itemView.Click += (sender, e) => listener.Invoke(new ClickParameters
            {
                Position = base.LayoutPosition,
                ItemId = 1
            });
        }

         public void Bind(Word word)
         {
            _textWord.Text = word.Name;
            _textLikesCount.Text = word.LikesCount.ToString();

            if (Settings.FavoriteWordIds.Contains(word.Id))
            {
                _textLikesCount.SetCompoundDrawablesWithIntrinsicBounds(Resource.Drawable.ic_star_selected, 0, 0, 0);
            }
            else
            {
                _textLikesCount.SetCompoundDrawablesWithIntrinsicBounds(Resource.Drawable.ic_star, 0, 0, 0);
            }

            SetTextViewDrawableColor(_textLikesCount, Color.ParseColor("#8e8e93"));
        }

        void SetTextViewDrawableColor(TextView textView, Color color)
        {
            // Only the start drawable is set above; the other slots are null and are skipped.
            // SrcIn keeps the icon's shape and replaces its colour.
            foreach (var drawable in textView.GetCompoundDrawables())
            {
                if (drawable != null)
                    drawable.SetColorFilter(new PorterDuffColorFilter(color, PorterDuff.Mode.SrcIn));
            }
        }
    }

    public class ClickParameters
    {
        public int Position { get; set; }
        public int ItemId { get; set; }
    }
}
