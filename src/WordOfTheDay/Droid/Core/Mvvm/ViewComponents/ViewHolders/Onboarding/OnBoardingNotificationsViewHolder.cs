/*
 * Binds the onboarding notifications card to OnboardingNotificationsViewModel. It shows localized
 * text and a fixed embedded image, and it has a time picker tied two-way to the view model's Time.
 * The constructor styles the picker before any binding happens. Continue calls ContinueCommand
 * with no parameter.
 */
using Android.Graphics.Drawables;
using Android.Views;
using AndroidX.Core.Content;
using FFImageLoading.Cross;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using System;
using WOTD.Shared.Mvvm.MvvmCross;
using WOTD.Shared.Mvvm.ViewModels.Extra.Localization;
using WOTD.Shared.Mvvm.ViewModels.Extra.Onboarding;
using WordOfTheDay.Droid.Core.Mvvm.Utils.Attributes;
using WordOfTheDay.Droid.Core.Mvvm.ViewComponents.ViewHolders.Base;
using Android.Widget;
using WOTD.Shared.Mvvm.Models.Enums;
using WOTD.Shared.Mvvm.Utils;

namespace WordOfTheDay.Droid.Core.Mvvm.ViewComponents.ViewHolders.Onboarding
{
	public class OnBoardingNotificationsViewHolder : BaseMvvmViewHolder
	{
		#region ---- [ Fields ] ----

		[InjectView( "title" )]
		private TextView _title;
		[InjectView( "message" )]
		private TextView _message;
		[InjectView( "image" )]
		private MvxSvgCachedImageView _image;
		[InjectView( "timePicker" )]
		private MvxTimePicker _timePicker;
		[InjectView( "action" )]
		private Button _continue;

		#endregion

		#region ---- [ Constructors ] ----

		public OnBoardingNotificationsViewHolder( IntPtr handle, Android.Runtime.JniHandleOwnership ownership ) : base( handle, ownership )
		{
		}

		public OnBoardingNotificationsViewHolder( View itemView, IMvxAndroidBindingContext context ) : base( itemView, context )
		{
			// _timePicker is already injected by the base constructor, so it can be styled here.
			// It gets a transparent divider drawable and a thickness of one density-independent
			// pixel.
			using( var drawable = ContextCompat.GetDrawable( itemView.Context, Resource.Drawable.divider_transparent ) )
			{
				// ApplyDimension converts 1dp to device pixels, and the cast truncates the result.
				// For example, a display density of 2.0 gives a height of 2, and a density of 1.5
				// gives 1.
				int height = ( int )Android.Util.TypedValue.ApplyDimension( Android.Util.ComplexUnitType.Dip, 1, itemView.Context.Resources.DisplayMetrics );
				_timePicker.ApplyCustomStyle( drawable, height );
			}
		}

		#endregion

		#region ---- [ Abstract Methods ] ----

		protected override void SetupBindings()
		{
			// The image is a fixed embedded resource in the WOTD.Shared.Mvvm assembly. It is set
			// directly and does not depend on the view model.
			_image.ImagePath = "resource://WOTD.Shared.Mvvm.Resources.Raster.Light.Localized.es.notifications.png?assembly=WOTD.Shared.Mvvm";

			using( var set = this.CreateBindingSet<OnBoardingNotificationsViewHolder, OnboardingNotificationsViewModel>() )
			{
				set.Bind( _title ).ToLocalized( "OnBoardingNotificationsTitle" );
				set.Bind( _message ).ToLocalized( "OnBoardingNotificationsMessage" );
				// TwoWay makes the user's picked time write back to Time, while changes to Time
				// from the view model update the picker.
				set.Bind( _timePicker ).For( v => v.Value ).To( vm => vm.Time ).TwoWay();
				set.Bind( _continue ).For( v => v.Text ).ToLocalized( "Continue" );
				set.Bind( _continue ).To( vm => vm.ContinueCommand );
			}
		}

		#endregion
	}
}
