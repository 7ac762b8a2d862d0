/*
 * Hosts a PurchaseViewComponent as the whole item view. Instead of binding its own fields, it
 * passes its DataContext on to that component, which is left to handle its own display. This
 * holder has no injected fields.
 */
using Android.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Plugin.Settings;
using Android.Runtime;
using System;
using WOTD.Shared.Mvvm.MvvmCross;
using WOTD.Shared.Mvvm.ViewModels.Extra.Mocks;
using MVVMWOTD = WOTD.Shared.Mvvm.ViewModels.Extra.MVVM;
using MvvmCross;
using WOTD.Shared.Mvvm.ViewModels.Extra.MVVM;
using WOTD.Shared.Mvvm.Interfaces.ViewModels;
using WordOfTheDay.Droid.Core.Mvvm.ViewComponents.ViewHolders.Base;
using WOTD.Shared.Mvvm.ViewModels.Extra.Onboarding;

namespace WordOfTheDay.Droid.Core.Mvvm.ViewComponents.ViewHolders.Onboarding
{
	public class OnBoardingPurchaseViewHolder : BaseMvvmViewHolder
	{
		#region ---- [ Fields ] ----

		private readonly PurchaseViewComponent _purchaseView;

		#endregion

		#region ---- [ Constructors ] ----

		public OnBoardingPurchaseViewHolder( View itemView, IMvxAndroidBindingContext context ) : base( itemView, context )
		{
			// The item view itself must be a PurchaseViewComponent. Any other view type makes this
			// cast throw InvalidCastException.
			_purchaseView = (PurchaseViewComponent)itemView;
		}

		public OnBoardingPurchaseViewHolder( IntPtr handle, Android.Runtime.JniHandleOwnership ownership ) : base( handle, ownership )
		{
		}

		#endregion

		#region ---- [ Abstract Methods ] ----

		protected override void SetupBindings()
		{
			// This forwards the holder's view model to the component, so the component binds
			// against the same DataContext.
			_purchaseView.DataContext = DataContext;
		}

		#endregion
	}
}
