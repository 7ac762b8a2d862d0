/*
 * Base class for MvvmCross RecyclerView view holders. The binding constructor first fills fields
 * marked for injection through Cheeseknife, then hands SetupBindings to DelayBind, so subclasses
 * can bind those fields. The handle constructor does neither step. Detaching from the window
 * resets the injected fields.
 */
using Android.Runtime;
using Android.Views;
using CheeseBind;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace WordOfTheDay.Droid.Core.Mvvm.ViewComponents.ViewHolders.Base
{
	public abstract class BaseMvvmViewHolder : MvxRecyclerViewHolder
	{
		#region ---- [ Constructors ] ----
		
		protected BaseMvvmViewHolder( View itemView, IMvxAndroidBindingContext context ) : base( itemView, context )
		{
			Cheeseknife.Bind( this, itemView );
			this.DelayBind( () => SetupBindings() );
		}
		
		[Preserve( Conditional = true )]
		protected BaseMvvmViewHolder( System.IntPtr handle, Android.Runtime.JniHandleOwnership ownership ) : base( handle, ownership ) { }

		#endregion

		#region ---- [ Overridden Methods ] ----

		public override void OnDetachedFromWindow()
		{
			base.OnDetachedFromWindow();
			Cheeseknife.Reset( this );
		}

		#endregion

		#region ---- [ Abstract Methods ] ----

		/// <summary>
		/// This runs through DelayBind rather than directly in the constructor, so a subclass
		/// constructor body can finish assigning its own fields first.
		/// </summary>
		protected abstract void SetupBindings();

		#endregion
	}
}
