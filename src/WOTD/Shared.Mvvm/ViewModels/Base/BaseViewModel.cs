using MvvmCross;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using WOTD.Shared.Mvvm.ViewModels.Extra.Localization;

namespace WOTD.Shared.Mvvm.ViewModels.Base
{
    /// <summary>
    /// Gives every screen and page its localized texts (bound through ToLocalized) and the navigator.
    /// </summary>
    public abstract class BaseViewModel : MvxViewModel
    {
        public LocalizationProvider Localization => LocalizationProvider.Instance;

        protected IMvxNavigationService Navigation => Mvx.IoCProvider.Resolve<IMvxNavigationService>();
    }
}
