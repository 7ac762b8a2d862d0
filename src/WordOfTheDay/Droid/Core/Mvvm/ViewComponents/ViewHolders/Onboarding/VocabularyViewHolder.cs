/*
 * Binds one vocabulary word item to VocabularyWordViewModel. The item is a single button whose
 * text, selected state and click all come from the word's view model.
 * OnBoardingVocabularyViewHolder's adapter hosts these rows.
 */
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using System;
using WOTD.Shared.Mvvm.MvvmCross;
using WOTD.Shared.Mvvm.ViewModels.Extra.Onboarding;
using WordOfTheDay.Droid.Core.Mvvm.ViewComponents.ViewHolders.Base;
using MvvmCross.Binding.BindingContext;

namespace WordOfTheDay.Droid.Core.Mvvm.ViewComponents.ViewHolders.Onboarding
{
	public class VocabularyViewHolder : BaseMvvmViewHolder
	{
		#region ---- [ Fields ] ----

		private readonly Button _wordButton;

		#endregion

		#region ---- [ Constructors ] ----

		public VocabularyViewHolder( IntPtr handle, Android.Runtime.JniHandleOwnership ownership ) : base( handle, ownership )
		{
		}

		public VocabularyViewHolder( View itemView, IMvxAndroidBindingContext context ) : base( itemView, context )
		{
			// The whole item view is the button. ItemView is already set by the base constructor,
			// and a non-Button view makes this cast throw.
			_wordButton = (Button)ItemView;
		}

		#endregion

		#region ---- [ Abstract Methods ] ----

		protected override void SetupBindings()
		{
			using ( var set = this.CreateBindingSet<VocabularyViewHolder, VocabularyWordViewModel>() ) {
				set.Bind( _wordButton ).For( v => v.Text ).To( vm => vm.Word );
				set.Bind( _wordButton ).For( v => v.Selected ).To( vm => vm.Selected );
				// With no For clause, the button's click is bound to the word's own Command.
				set.Bind( _wordButton ).To( vm => vm.Command );
			}
		}

		#endregion
	}
}
