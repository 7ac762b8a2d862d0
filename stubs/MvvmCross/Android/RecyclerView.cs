// Stand-in for MvvmCross.DroidX.RecyclerView: an adapter over a bound ItemsSource whose view holders carry binding contexts.
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Linq;
using Android.Runtime;
using Android.Views;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Extensions;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace MvvmCross.DroidX.RecyclerView
{
    public interface IMvxRecyclerViewHolder : IMvxBindingContextOwner
    {
        object DataContext { get; set; }
        void OnDetachedFromWindow();
        void OnViewRecycled();
    }

    public class MvxRecyclerViewHolder : AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder, IMvxRecyclerViewHolder
    {
        public MvxRecyclerViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView) { BindingContext = context; }
        protected MvxRecyclerViewHolder(IntPtr handle, JniHandleOwnership ownership) : base(handle, ownership) { }

        public IMvxBindingContext BindingContext { get; set; }

        public object DataContext
        {
            get => BindingContext.DataContext;
            set => BindingContext.DataContext = value;
        }

        public virtual void OnDetachedFromWindow() { }
        /// <summary>A recycled holder lets go of its item: its bindings detach from it.</summary>
        public virtual void OnViewRecycled() { if (BindingContext != null) DataContext = null; }
    }

    /// <summary>Shows ItemsSource; follows INotifyCollectionChanged; binding a holder means setting its DataContext to the item.</summary>
    public abstract class MvxRecyclerAdapter : AndroidX.RecyclerView.Widget.RecyclerView.Adapter
    {
        IEnumerable itemsSource;

        public MvxRecyclerAdapter(IMvxAndroidBindingContext bindingContext) { BindingContext = bindingContext; }

        protected IMvxAndroidBindingContext BindingContext { get; }

        public virtual IEnumerable ItemsSource
        {
            get => itemsSource;
            set
            {
                if (ReferenceEquals(itemsSource, value)) return;
                if (itemsSource is INotifyCollectionChanged old) old.CollectionChanged -= OnItemsSourceCollectionChanged;
                itemsSource = value;
                if (itemsSource is INotifyCollectionChanged now) now.CollectionChanged += OnItemsSourceCollectionChanged;
                NotifyDataSetChanged();
            }
        }

        /// <summary>
        /// In this stub any collection change redraws the whole list. In MvvmCross the adapter maps
        /// each change action (add, remove, move, replace, reset) to the matching item or range
        /// notification.
        /// </summary>
        protected virtual void OnItemsSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) =>
            MvxMainThreadDispatcher.Run(NotifyDataSetChanged);

        public override int ItemCount => itemsSource?.Count() ?? 0;

        public virtual object GetItem(int viewPosition) =>
            itemsSource is IList list ? (viewPosition >= 0 && viewPosition < list.Count ? list[viewPosition] : null)
                : itemsSource?.Cast<object>().ElementAtOrDefault(viewPosition);

        public override void OnBindViewHolder(AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder holder, int position)
        {
            if (holder is IMvxRecyclerViewHolder h) h.DataContext = GetItem(position);
        }

        public override void OnViewDetachedFromWindow(Java.Lang.Object holder)
        {
            (holder as IMvxRecyclerViewHolder)?.OnDetachedFromWindow();
            base.OnViewDetachedFromWindow(holder);
        }

        public override void OnViewRecycled(Java.Lang.Object holder)
        {
            (holder as IMvxRecyclerViewHolder)?.OnViewRecycled();
            base.OnViewRecycled(holder);
        }
    }
}
