/*
 * Shows the purchase screen as a fragment placed inside the MainScreenView host. Its content is a
 * PurchaseViewComponent built in code that fills the parent and shows its close button. After the
 * view is created, the title is pushed 60 dp down. SetupBindings does not call the base
 * implementation. It only points the component's binding context at this fragment's view model,
 * when the view owns a binding context.
 */
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using AndroidX.Fragment.App;
using FFImageLoading.Cross;
using MvvmCross.Base;

using MvvmCross.Views;
using Newtonsoft.Json;
using WordOfTheDay.Droid.Core.Mvvm.Utils;
using WordOfTheDay.Droid.Core.Mvvm.Utils.Attributes;
using WordOfTheDay.Droid.Core.Mvvm.ViewComponents;
using WordOfTheDay.Droid.Core.Mvvm.Views.Base;

using static Android.Views.ViewGroup;
using static AndroidX.Core.View.MarginLayoutParamsCompat;
using Android.Graphics;
using Android.Views.InputMethods;
using MvvmCross.Binding.BindingContext;
using WOTD.Shared.Mvvm.MvvmCross;
using WOTD.Shared.Mvvm.ViewModels;
using WOTD.Shared.Threading;
using Android.Text;
using Android.Util;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.ViewModels;
using MvvmCross.WeakSubscription;
using Serilog;

namespace WordOfTheDay.Droid.Core.Mvvm.Views
{
    [Register("PurchaseView")]
    public class PurchaseView : BaseMvxFragment<SettingsPurchaseViewModel>
    {
        [InjectView("title")] private TextView _title;

        /// <inheritdoc />
        protected override MvxFragmentPresentationAttribute GetPresentationAttribute(MvxViewModelRequest request)
        {
            var presentationAttribute = base.GetPresentationAttribute(request);
            // Clearing the host activity view model type and naming MainScreenView as the fragment
            // host makes the presenter place this fragment in that host view.
            presentationAttribute.ActivityHostViewModelType = null;
            presentationAttribute.FragmentHostViewType = typeof(MainScreenView);
            return presentationAttribute;
        }

        /// <inheritdoc />
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The view is built in code instead of inflated, so the injected _title refers to the
            // title inside this component.
            return new PurchaseViewComponent(Context)
            {
                CloseVisible = true,
                LayoutParameters = new FrameLayout.LayoutParams(
                    LayoutParams.MatchParent, LayoutParams.MatchParent)
            };
        }

        /// <inheritdoc />
        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // The margin is only changed when the title's layout parameters carry margins;
            // otherwise the title keeps its layout.
            if (_title.LayoutParameters is MarginLayoutParams marginLayoutParams)
            {
                // 60 dp is converted to pixels for the current screen and truncated by the cast,
                // e.g. 60 × 2.0 density gives 120 px.
                marginLayoutParams.TopMargin = (int) TypedValue.ApplyDimension(ComplexUnitType.Dip,
                    60, Resources.DisplayMetrics);
                // The modified parameters are assigned back so the view applies the new margin.
                _title.LayoutParameters = marginLayoutParams;
            }
        }

        /// <inheritdoc />
        protected override void SetupBindings()
        {
            // PurchaseViewComponent is always old purchases. It uses empty DataContext of MainScreenView.
            // So we should raise refresh from the both side. From component and from here
            // Until we have an MvvmCross v8 we can't create PurchaseViewModelBase or something
            // similar and reuse it for PurchaseViewComponent.
            if (View is IMvxBindingContextOwner bindingContextOwner)
            {
                // The assignment happens only when the root view owns a binding context. If it
                // does not, the component stays bound to whatever context it already had.
                bindingContextOwner.BindingContext.DataContext = ViewModel;
            }
        }
    }
}
