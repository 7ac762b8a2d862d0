/*
 * Base for MvvmCross recycler adapters whose view holders are built by subclasses. The sealed
 * framework override prepares a fresh binding context and an inflater from the parent's context.
 * It then passes them to the typed abstract overload, which subclasses implement instead.
 */
using Android.Runtime;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using WordOfTheDay.Droid.Core.Mvvm.ViewComponents.ViewHolders.Base;

namespace WordOfTheDay.Droid.Core.Mvvm.ViewComponents.Adapters.Base
{
    public abstract class BaseMvvmAdapter<TViewHolder> : MvxRecyclerAdapter
        where TViewHolder : BaseMvvmViewHolder
    {
        protected BaseMvvmAdapter(IMvxAndroidBindingContext bindingContext) : base(bindingContext) {}

        /// <summary>
        /// Every position shares one view type unless a subclass overrides this.
        /// </summary>
        public override int GetItemViewType(int position) => 0;

        protected abstract TViewHolder OnCreateViewHolder(LayoutInflater inflater, ViewGroup parent, int viewType, IMvxAndroidBindingContext bindingContext);

        public sealed override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Each view holder gets a new binding context that shares the adapter's layout
            // inflater holder.
            var bindingContext = new MvxAndroidBindingContext(parent.Context, BindingContext.LayoutInflaterHolder);
            var inflater = LayoutInflater.From(parent.Context);

            return OnCreateViewHolder(inflater, parent, viewType, bindingContext);
        }
    }
}
