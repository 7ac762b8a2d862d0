/*
 * Binds the onboarding vocabulary card to OnBoardingVocabularyViewModel. The card shows localized
 * text, a nested list of words, and a continue button that passes the view model to
 * ContinueCommand. The constructor gives the word list a flexbox layout and an adapter.
 * SetupBindings then feeds that adapter from the view model's Words.
 */
using Android.Views;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using WordOfTheDay.Droid.Core.Mvvm.ViewComponents.ViewHolders.Base;
using WordOfTheDay.Droid.Core.Mvvm.ViewComponents.Adapters;
using Android.Widget;
using WordOfTheDay.Droid.Core.Mvvm.Utils.Attributes;
using MvvmCross.Binding.BindingContext;
using WOTD.Shared.Mvvm.ViewModels.Extra.Onboarding;
using WOTD.Shared.Mvvm.MvvmCross;
using Android.Runtime;
using System;
using Google.Flexbox;
using AndroidX.RecyclerView.Widget;

namespace WordOfTheDay.Droid.Core.Mvvm.ViewComponents.ViewHolders.Onboarding
{
	public class OnBoardingVocabularyViewHolder : BaseMvvmViewHolder
	{
		#region ---- [ Fields ] ----

		[InjectView( "title" )]
		private TextView _title;
		[InjectView( "message" )]
		private TextView _message;
		[InjectView( "words" )]
		private RecyclerView _words;
		[InjectView( "action" )]
		private Button _continue;

		/// <summary>
		/// This is created once in the binding constructor. SetupBindings binds its ItemsSource, so
		/// the handle constructor leaves it unset.
		/// </summary>
		private readonly OnBoardingVocabularyAdapter _wordsAdapter;

		#endregion

		#region ---- [ Constructors ] ----

		public OnBoardingVocabularyViewHolder( IntPtr handle, Android.Runtime.JniHandleOwnership ownership ) : base( handle, ownership )
		{
		}

		public OnBoardingVocabularyViewHolder( View itemView, IMvxAndroidBindingContext context ) : base( itemView, context )
		{
			// The flexbox manager places words in rows that wrap, centred both horizontally and
			// across each line.
			using( var layoutManager = new FlexboxLayoutManager( itemView.Context )
			{
				FlexDirection = FlexDirection.Row,
				JustifyContent = JustifyContent.Center,
				AlignItems = AlignItems.Center,
			} )
			{
				_words.SetLayoutManager( layoutManager );
				// The adapter reuses this holder's binding context, so its word items are inflated
				// and bound through the same context.
				_words.SetAdapter( _wordsAdapter = new OnBoardingVocabularyAdapter( ( IMvxAndroidBindingContext )BindingContext ) );
			}
		}

		#endregion

		#region ---- [ Abstract Methods ] ----

		protected override void SetupBindings()
		{
			using( var set = this.CreateBindingSet<OnBoardingVocabularyViewHolder, OnBoardingVocabularyViewModel>() )
			{
				set.Bind( _title ).ToLocalized( "Vocabulary" );
				set.Bind( _message ).ToLocalized( "VocabularyMessage" );
				// Binding the adapter's ItemsSource to Words makes the nested list follow the view
				// model's word collection.
				set.Bind( _wordsAdapter ).For( v => v.ItemsSource ).To( vm => vm.Words );
				set.Bind( _continue ).For( v => v.Text ).ToLocalized( "Continue" );
				set.Bind( _continue ).To( vm => vm.ContinueCommand ).CommandParameter( DataContext );
			}
		}

		#endregion
	}
}
