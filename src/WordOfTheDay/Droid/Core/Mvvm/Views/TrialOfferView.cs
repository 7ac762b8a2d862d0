/*
 * A trial subscription offer appears as a fragment hosted inside MainScreenView rather than in its
 * own activity. It inflates its layout, adds a centered progress bar in code, tints and loads two
 * SVG icons, and binds texts and commands to TrialOfferViewModel. The progress bar is created
 * before base.OnViewCreated runs, and SetupBindings binds its visibility only when it exists. The
 * bar shows while either the subscribe or the restore command is busy.
 */
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using FFImageLoading.Cross;
using MvvmCross.Binding;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Combiners;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using WordOfTheDay.Droid.Core.Mvvm.Utils.Attributes;
using WordOfTheDay.Droid.Core.Mvvm.Views.Base;
using WordOfTheDay.Droid.Core.Mvvm.ViewComponents;
using AndroidX.ConstraintLayout.Widget;
using MvvmCross.ViewModels;
using WOTD.Shared.Mvvm.MvvmCross;
using WOTD.Shared.Mvvm.ViewModels;

namespace WordOfTheDay.Droid.Core.Mvvm.Views
{
	[Register("TrialOfferView")]
	public class TrialOfferView : BaseMvxFragment<TrialOfferViewModel>
	{
		#region UI
		[InjectView("close")]
		MvxSvgCachedImageView _close;

		[InjectView("crown")]
		MvxCachedImageView _crown;

		[InjectView("title1")]
		TextView _offerTitle;

		[InjectView("subTitle1")]
		TextView _offerSubTitle;

		[InjectView("title2")]
		TextView _title;

		[InjectView("subTitle2")]
		TextView _subTitle;

		[InjectView("priceDescription")]
		TextView _priceDescription;

		[InjectView("action")]
		Button _subscribe;

		[InjectView("action2")]
		Button _restore;

		/// <summary>
		/// This bar is not part of the layout; OnViewCreated builds it and adds it to the root.
		/// </summary>
		private ProgressBar _busyBar;
		#endregion

		/// <summary>
		/// Clearing the activity host type and naming MainScreenView as the fragment host places
		/// this fragment inside that screen.
		/// </summary>
		protected override MvxFragmentPresentationAttribute GetPresentationAttribute(MvxViewModelRequest request)
		{
			var attr = base.GetPresentationAttribute(request);
			attr.ActivityHostViewModelType = null;
			attr.FragmentHostViewType = typeof(MainScreenView);

			return attr;
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			var result = inflater.Inflate(Resource.Layout.layout_trial_offer, container, attachToRoot: false);
			return result;
		}

		public override void OnViewCreated(View view, Bundle savedInstanceState)
		{
			// The cast requires the layout root to be a ConstraintLayout. A root without a
			// positive id gets a generated one, so CenterInView has an id to constrain the bar
			// against.
			var container = (ConstraintLayout)View;
			if (container.Id <= 0) container.Id = View.GenerateViewId();

			// Converts 60 dp into pixels for a square bar; at a display density of 2.0 this gives
			// 120 x 120 px.
			var busybarSize = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 60, Resources.DisplayMetrics);
			_busyBar = new ProgressBar(Context)
			{
				Id = View.GenerateViewId(),
				LayoutParameters = new ConstraintLayout.LayoutParams(busybarSize, busybarSize)
			};

			container.AddView(_busyBar);
			container.CenterInView(_busyBar, container.Id);
			// Brought to the front so the bar draws over the views inflated from the layout.
			container.BringChildToFront(_busyBar);

			base.OnViewCreated(view, savedInstanceState);

			_close.Tint(new Color(ContextCompat.GetColor(Context, Resource.Color.ligth_brown)));

			// The image paths are set through Post, so they are applied on a later pass of the
			// view's message queue rather than during OnViewCreated.
			_close.Post(() =>
			{
				_close.ImagePath = "resource://WOTD.Shared.Mvvm.Resources.Vector.Light.close.svg?assembly=WOTD.Shared.Mvvm";
			});

			_crown.Post(() =>
			{
				_crown.ImagePath = "resource://WOTD.Shared.Mvvm.Resources.Vector.Light.crown.svg?assembly=WOTD.Shared.Mvvm";
			});
		}

		protected override void SetupBindings()
		{
			base.SetupBindings();

			using var set = this.CreateBindingSet<TrialOfferView, TrialOfferViewModel>();

			set.Bind(_close)
				.For(v => v.BindClick())
				.To(vm => vm.CloseCommand);

			set.Bind(_offerTitle)
				.To(vm => vm.TrialProductContainer.OfferTitle);

			set.Bind(_offerSubTitle)
				.To(vm => vm.TrialProductContainer.OfferSubtitle);

			set.Bind(_title)
				.To(vm => vm.TrialProductContainer.Title);

			set.Bind(_subTitle)
				.To(vm => vm.TrialProductContainer.Subtitle);

			set.Bind(_priceDescription)
				.To(vm => vm.TrialProduct.FullPriceDescriptionTemplate);

			set.Bind(_subscribe)
				.For(v => v.Text)
				.To(vm => vm.TrialProductContainer.SubscribeTitle);

			// This binding has no For, so it uses the Button's default target, its click, while
			// the binding before it sets the text.
			set.Bind(_subscribe)
				.To(vm => vm.SubscribeCommand);

			set.Bind(_restore)
				.For(v => v.Text)
				.ToLocalized("RestorePurchases");

			set.Bind(_restore)
				.To(vm => vm.RestorePurchasesCommand);

			if (_busyBar != null)
			{
				// The OR combiner shows the bar when any one value is true. For example, subscribe
				// not busy and restore busy leaves the bar visible.
				set.Bind(_busyBar)
					.For(v => v.BindVisible())
					.ByCombining(new MvxOrValueCombiner(),
						(vm) => vm.SubscribeCommand.Busy,
						(vm) => vm.RestorePurchasesCommand.Busy);
			}
		}
	}
}
