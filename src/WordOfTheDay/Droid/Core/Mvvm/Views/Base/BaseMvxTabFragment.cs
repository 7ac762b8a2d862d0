/*
 * Makes fragments present as tabs in the main screen's tab layout and view pager instead of in the
 * default container. The public presentation hook returns the tab attribute;
 * GetPresentationAttribute is sealed so subclasses customize only the tab variant. Tab fragments
 * are marked cacheable.
 */
using WOTD.Shared.Mvvm.ViewModels;
using MvvmCross.ViewModels;
using MvvmCross.Presenters.Attributes;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace WordOfTheDay.Droid.Core.Mvvm.Views.Base
{
    public class BaseMvxTabFragment<TViewModel> : BaseMvxFragment<TViewModel> where TViewModel : class, IMvxViewModel
    {
        /// <summary>
        /// Replaces, rather than calls, the base choice.
        /// </summary>
        public override MvxBasePresentationAttribute PresentationAttribute(MvxViewModelRequest request)
        {
            return GetTabPresentationAttribute(request);
        }
        
        protected sealed override MvxFragmentPresentationAttribute GetPresentationAttribute(MvxViewModelRequest request)
        {
            return base.GetPresentationAttribute(request);
        }

        protected virtual ExtendedMvxTabLayoutPresentationAttribute GetTabPresentationAttribute(MvxViewModelRequest request)
        {
            // The host is MainScreenView; the tabs and pager are the resources mainToolbarBottom
            // and viewPager.
            return new ExtendedMvxTabLayoutPresentationAttribute
            {
                FragmentHostViewType = typeof(MainScreenView),
                TabLayoutResourceId = Resource.Id.mainToolbarBottom,
                ViewPagerResourceId = Resource.Id.viewPager,
                IsCacheableFragment = true
            };
        }
    }
}
