/*
 * Binds the onboarding card that asks about language proficiency to OnBoardingLangViewModel. The
 * title, message and all three button labels come from localized keys. The yes and no buttons both
 * call AnswerCommand, with true and false. Their Selected states follow IsLangProficiency and its
 * negation. Continue hands the whole view model to ContinueCommand.
 */
using Android.Views;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using WordOfTheDay.Droid.Core.Mvvm.ViewComponents.ViewHolders.Base;
using WordOfTheDay.Droid.Core.Mvvm.Utils.Attributes;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Combiners;
using Android.Widget;
using WOTD.Shared.Mvvm.ViewModels.Extra.Onboarding;
using WOTD.Shared.Mvvm.MvvmCross;
using System;

namespace WordOfTheDay.Droid.Core.Mvvm.ViewComponents.ViewHolders.Onboarding
{
	public class OnBoardingLangViewHolder : BaseMvvmViewHolder
	{
		#region ---- [ Fields ] ----

		/// <summary>
		/// Each field is filled by Cheeseknife in the base constructor, looked up by the given id,
		/// so every one is non-null before SetupBindings runs.
		/// </summary>
		[InjectView( "title" )]
		private TextView _title;
		[InjectView( "message" )]
		private TextView _message;
		[InjectView( "yes" )]
		private Button _yes;
		[InjectView( "no" )]
		private Button _no;
		[InjectView( "action" )]
		private Button _continue;

		#endregion

		#region ---- [ Constructors ] ----

		public OnBoardingLangViewHolder( IntPtr handle, Android.Runtime.JniHandleOwnership ownership ) : base( handle, ownership )
		{
		}

		public OnBoardingLangViewHolder( View itemView, IMvxAndroidBindingContext context ) : base( itemView, context )
		{

		}

		#endregion

		#region ---- [ Abstract Methods ] ----

		protected override void SetupBindings()
		{
			using( var set = this.CreateBindingSet<OnBoardingLangViewHolder, OnBoardingLangViewModel>() )
			{
				set.Bind( _title ).ToLocalized( "OnboardingLangTitle" );
				set.Bind( _message ).ToLocalized( "OnBoardingLangMessage" );
				// When IsLangProficiency cannot be read, yes falls back to unselected rather than
				// keeping a stale state.
				set.Bind( _yes ).For( v => v.Selected ).To( vm => vm.IsLangProficiency ).WithFallback( false );
				set.Bind( _yes ).For( v => v.Text ).ToLocalized( "Yes" );
				set.Bind( _yes ).To( vm => vm.AnswerCommand ).CommandParameter( true );
				// MvxNotValueCombiner inverts IsLangProficiency, so a true value marks yes as
				// selected and no as unselected, and the reverse.
				set.Bind( _no ).For( v => v.Selected ).ByCombining( new MvxNotValueCombiner(), vm => vm.IsLangProficiency );
				set.Bind( _no ).For( v => v.Text ).ToLocalized( "No" );
				set.Bind( _no ).To( vm => vm.AnswerCommand ).CommandParameter( false );
				set.Bind( _continue ).For( v => v.Text ).ToLocalized( "Continue" );
				// The parameter is the DataContext at bind time, so the command receives this
				// card's own view model.
				set.Bind( _continue ).To( vm => vm.ContinueCommand ).CommandParameter( DataContext );
			}

			// This runs after the set is disposed and its bindings are applied. It clears both
			// buttons so that neither answer starts out highlighted; later changes to
			// IsLangProficiency set them again.
			_yes.Selected = _no.Selected = false;
		}

		#endregion
	}
}
