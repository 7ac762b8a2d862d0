/*
 * Supplies the onboarding pages, each with its own view holder: language, vocabulary,
 * notifications, voice and purchase. The view type is the position itself, so each page gets a
 * distinct holder type and is never recycled into another page's holder.
 */
using System;
using Android.Views;
using Android.Widget;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using WordOfTheDay.Droid.Core.Mvvm.ViewComponents.Adapters.Base;
using WordOfTheDay.Droid.Core.Mvvm.ViewComponents.ViewHolders.Onboarding;

namespace WordOfTheDay.Droid.Core.Mvvm.ViewComponents.Adapters
{
    public class OnBoardingSetupAdapter : BaseMvvmAdapter<ViewHolders.Base.BaseMvvmViewHolder>
    {
        public OnBoardingSetupAdapter(IMvxAndroidBindingContext bindingContext) : base(bindingContext) {}

        /// <summary>
        /// The position doubles as the view type, so position 2 always produces the notifications
        /// holder.
        /// </summary>
        public override int GetItemViewType(int position) => position;

        protected override ViewHolders.Base.BaseMvvmViewHolder OnCreateViewHolder(LayoutInflater inflater, ViewGroup parent, int viewType, IMvxAndroidBindingContext bindingContext)
        {
            // Positions 0 to 3 inflate XML layouts, and position 4 builds the purchase view in
            // code, sized to fill the parent. Any position of 5 or more throws ArgumentException,
            // so the bound list can hold at most five items.
            switch (viewType)
            {
                case 0:
                    return new OnBoardingLangViewHolder(inflater.Inflate(Resource.Layout.item_onboarding_language, parent, false), bindingContext);
                case 1:
                    return new OnBoardingVocabularyViewHolder(inflater.Inflate(Resource.Layout.item_onboarding_vocabulary, parent, false), bindingContext);
                case 2:
                    return new OnBoardingNotificationsViewHolder(inflater.Inflate(Resource.Layout.item_onboanding_notifications, parent, false), bindingContext);
                case 3:
                    return new OnBoardingVoiceViewHolder(inflater.Inflate(Resource.Layout.item_onboarding_voice, parent, false), bindingContext);
                case 4:
                    return new OnBoardingPurchaseViewHolder(new PurchaseViewComponent(parent.Context) {LayoutParameters = new FrameLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent)}, bindingContext);
                default:
                    throw new ArgumentException("Handle new viewmodel type");
            }
        }
    }
}
