/*
 * Builds each vocabulary choice as a white-styled Button made in code for a flexbox layout. Each
 * button wraps its width to its text and shares the same fixed height, margins and side padding.
 */
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Google.Flexbox;
using MvvmCross.Commands;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using WordOfTheDay.Droid.Core.Extensions;
using WordOfTheDay.Droid.Core.Mvvm.ViewComponents.Adapters.Base;
using WordOfTheDay.Droid.Core.Mvvm.ViewComponents.ViewHolders.Onboarding;

namespace WordOfTheDay.Droid.Core.Mvvm.ViewComponents.Adapters
{
    public class OnBoardingVocabularyAdapter : BaseMvvmAdapter<VocabularyViewHolder>
    {
        public OnBoardingVocabularyAdapter(IMvxAndroidBindingContext bindingContext) : base(bindingContext) { }
        
        protected override VocabularyViewHolder OnCreateViewHolder(LayoutInflater inflater, ViewGroup parent, int viewType, IMvxAndroidBindingContext bindingContext)
        {
            var displayMetrics = parent.Resources?.DisplayMetrics;
            // Sizes are given in dp and converted to pixels with the parent's display metrics. At
            // density 3.0, 40, 12 and 4 dp become 120, 36 and 12 px.
            var buttonHeight = (int) TypedValue.ApplyDimension(ComplexUnitType.Dip, 40, displayMetrics);
            var padding = (int) TypedValue.ApplyDimension(ComplexUnitType.Dip, 12, displayMetrics);
            var margin = (int) TypedValue.ApplyDimension(ComplexUnitType.Dip, 4, displayMetrics);

            // The style comes from a themed context, and no default style attribute is passed.
            var button = new Button(new ContextThemeWrapper(parent.Context, Resource.Style.AppTheme_Button_White), null, 0)
            {
                LayoutParameters = new FlexboxLayoutManager.LayoutParams(ViewGroup.LayoutParams.WrapContent, buttonHeight)
            };

            // Flexbox layout params extend the margin params, so this branch sets 4dp on every
            // side. Assigning the params back makes the button pick up the change.
            if (button.LayoutParameters is ViewGroup.MarginLayoutParams marginLayoutParams)
            {
                marginLayoutParams.TopMargin = marginLayoutParams.BottomMargin = marginLayoutParams.RightMargin = marginLayoutParams.LeftMargin = margin;
                button.LayoutParameters = marginLayoutParams;
            }

            // Padding is horizontal only, because the fixed height sets the vertical size.
            button.SetPadding(padding, 0, padding, 0);

            return new VocabularyViewHolder(button, bindingContext);
        }
    }
}
