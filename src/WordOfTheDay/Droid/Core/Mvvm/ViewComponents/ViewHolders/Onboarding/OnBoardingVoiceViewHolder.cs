/*
 * Binds the onboarding voice card to OnBoardingVoiceViewModel. A Lottie play button runs
 * SoundCommand. A NumberPicker lists the view model's voices and selects one. Picker positions are
 * indices into DisplayVoices, and they convert to and from Voice values in both directions. The
 * picker's range and labels are bound one time from that same list.
 */
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using Com.Airbnb.Lottie;
using AndroidX.Core.Content;
using Android.Runtime;
using Android.Util;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Binding.Extensions;
using System;
using System.Linq;
using WOTD.Shared.Mvvm.MvvmCross;
using WOTD.Shared.Mvvm.Utils;
using WOTD.Shared.Mvvm.ViewModels.Extra.Onboarding;
using WordOfTheDay.Droid.Core.Mvvm.ViewComponents.ViewHolders.Base;
using WordOfTheDay.Droid.Core.Mvvm.Utils.Attributes;
using MvvmCross.Platforms.Android.Binding.Views;
using WOTD.Shared.Mvvm.Models.Enums;

namespace WordOfTheDay.Droid.Core.Mvvm.ViewComponents.ViewHolders.Onboarding
{
	public class OnBoardingVoiceViewHolder : BaseMvvmViewHolder
	{
		#region ---- [ Constructors ] ----

		#region ---- [ Fields ] ----

		#pragma warning disable 0649

		[InjectView( "title" )]
		private TextView _title;
		[InjectView( "message" )]
		private TextView _message;
		[InjectView( "animation" )]
		private LottieAnimationView _animation;
		[InjectView( "voicePicker" )]
		private NumberPicker _voicePicker;
		[InjectView( "action" )]
		private Button _continue;

		#pragma warning restore 0649

		#endregion

		public OnBoardingVoiceViewHolder( IntPtr handle, Android.Runtime.JniHandleOwnership ownership ) : base( handle, ownership )
		{
		}

		public OnBoardingVoiceViewHolder( View itemView, IMvxAndroidBindingContext context ) : base( itemView, context )
		{
			// _voicePicker is already injected here. Its divider becomes a transparent drawable
			// one density-independent pixel thick, converted to whole device pixels.
			using( var drawable = ContextCompat.GetDrawable( itemView.Context, Resource.Drawable.divider_transparent ) )
			{
				int height = ( int )TypedValue.ApplyDimension( ComplexUnitType.Dip, 1, itemView.Context.Resources.DisplayMetrics );
				_voicePicker.SetDivider( drawable ).SetDividerHeight( height );
			}
		}

		#endregion

		#region ---- [ Abstract Methods ] ----

		protected override void SetupBindings()
		{
			// The command parameter closure holds only a weak reference, so it does not keep the
			// animation view alive on its own.
			var weakAnimation = new WeakReference<LottieAnimationView>( _animation );

			// The animation is loaded from an embedded resource stream before the click binding
			// that plays it.
			_animation.SetAnimation( ResourceHelper.GetEmbeddedResourceStream( "playbtn" ), "playbtn" );

			using( var set = this.CreateBindingSet<OnBoardingVoiceViewHolder, OnBoardingVoiceViewModel>() )
			{
				set.Bind( _title ).ToLocalized( "OnBoardingVoiceTitle" );
				set.Bind( _message ).ToLocalized( "OnBoardingVoiceMessage" );
				// A click runs SoundCommand. Its parameter is a callback that plays the animation
				// only if the view still exists.
				set.Bind( _animation ).For( v => v.BindClick() ).To( vm => vm.SoundCommand )
					.CommandParameter( new Action( () =>
					{
						if( weakAnimation.TryGetTarget( out LottieAnimationView animation ) )
						{
							animation.PlayAnimation();
						}
					} ) );

				// The view model is captured once at setup, and the conversions below index this
				// instance even if DataContext changes later. Any other DataContext type makes the
				// cast throw.
				var voiceViewModel = ( OnBoardingVoiceViewModel )DataContext;
				// The picker value is the voice's position in DisplayVoices. For example, a Voice
				// at index 2 shows as Value 2, and the user picking 0 writes DisplayVoices[0] back
				// to Voice.
				set.Bind( _voicePicker ).For( v => v.Value ).To( vm => vm.Voice ).WithInlineConversion<NumberPicker, OnBoardingVoiceViewModel, Voice, int>( v => voiceViewModel.DisplayVoices.IndexOf( v ), v => voiceViewModel.DisplayVoices[v] ).TwoWay();
				// The maximum is the list count minus one. For example, three voices allow values
				// 0 to 2. OneTime means later list changes do not resize the picker.
				set.Bind( _voicePicker ).For( v => v.MaxValue ).To( vm => vm.DisplayVoices ).WithInlineConversion<NumberPicker, OnBoardingVoiceViewModel, System.Collections.IEnumerable, int>( voices => voices.Count() - 1 ).OneTime();
				// Each label is looked up in Localization by the voice's description. A null
				// lookup falls back to the raw description text.
				set.Bind( _voicePicker ).For( v => v.BindDisplayedValues() ).To( vm => vm.DisplayVoices )
					.WithInlineConversion<NumberPicker, OnBoardingVoiceViewModel, System.Collections.Generic.IEnumerable<Voice>, System.Collections.Generic.IEnumerable<string>>( voices => voices.Select( v => voiceViewModel.Localization[v.ToDescription()] ?? v.ToDescription() ) ).OneTime();
				set.Bind( _continue ).For( v => v.Text ).ToLocalized( "Continue" );
				set.Bind( _continue ).To( vm => vm.ContinueCommand );
			}
		}

		#endregion
	}
}
