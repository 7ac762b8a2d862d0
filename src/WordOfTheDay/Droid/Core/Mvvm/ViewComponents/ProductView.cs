/*
 * A product card laid out as a ConstraintLayout that inflates its own layout, injects its child
 * views and binds them to a ProductViewModel. Binding setup is deferred through DelayBind.
 * Text-size changes from the two price labels are re-raised as ContentTextSizeChanged, carrying
 * the view that changed. The Selected property scales the card, and the Discount property adds a
 * custom drawable state so drawable selectors can style discounted products.
 */
using System;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.ConstraintLayout.Widget;
using CheeseBind;
using MvvmCross.Binding;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using WordOfTheDay.Droid.Core.Mvvm.Utils;
using WordOfTheDay.Droid.Core.Mvvm.Utils.Attributes;
using WordOfTheDay.Droid.Core.Mvvm.ViewComponents.EventArgs;
using WOTD.Shared.Mvvm.MvvmCross;

namespace WordOfTheDay.Droid.Core.Mvvm.ViewComponents
{
    public class ProductView : ConstraintLayout, IMvxBindingContextOwner
    {
        [InjectView("badge")]
        AppCompatTextView _badge;

        [InjectView("title")]
        TextView _title;

        [InjectView("discount")]
        AppCompatTextView _oldPrice;

        [InjectView("price")]
        AutoSizingTextView _price;

        [InjectView("price_description")]
        AutoSizingTextView _priceDescription;

        /// <summary>
        /// Created lazily by the BindingContext getter.
        /// </summary>
        IMvxBindingContext _bindingContext;

        public event EventHandler<TextSizeChangedEventArgs> ContentTextSizeChanged; 
        
        public IMvxBindingContext BindingContext
        {
            get => _bindingContext ?? (_bindingContext = new MvxAndroidBindingContext(Context));
            // The context can't be replaced; any assignment throws.
            set => throw new NotImplementedException("BindingContext is readonly in the list item");
        }

        bool _discount;

        public object DataContext
        {
            // Both accessors use the field directly, not the lazy getter, so BindingContext must
            // have been read first or this throws.
            get => _bindingContext.DataContext;
            set => _bindingContext.DataContext = value;
        }

        protected ProductView(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public ProductView(Context context) : this(context, null) { }

        public ProductView(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }

        public ProductView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            // Lets child views draw beyond this layout's bounds.
            SetClipChildren(false);

            Inflate(context, Resource.Layout.view_product, this);
            // Injection must follow inflation, because the InjectView fields are looked up among
            // the inflated children and are used immediately below.
            Cheeseknife.Bind(this, this);
            
            _price.LetterSpacing = -0.1f;
            _price.TextSizeChanged += PriceOnTextSizeChanged;
            // Both labels share one handler, which forwards the sender so listeners know which
            // label changed.
            _priceDescription.TextSizeChanged += PriceOnTextSizeChanged;

            // Bindings are not created here; SetupBindings is handed to DelayBind to run later.
            this.DelayBind(SetupBindings);
        }

        private void PriceOnTextSizeChanged(object sender, System.EventArgs e)
        {
            ContentTextSizeChanged?.Invoke(this, new TextSizeChangedEventArgs((View)sender));
        }

        public override bool Selected
        {
            get => base.Selected;
            set
            {
                base.Selected = value;
                // Selection enlarges the whole card by 2%, e.g. 200 px wide draws as 204 px;
                // deselecting restores 1.
                ScaleX = ScaleY = value ? 1.02f : 1;
            }
        }

        public bool Discount
        {
            get => _discount;
            set
            {
                _discount = value;
                // Refreshing makes Android call OnCreateDrawableState again, so the discount state
                // is added or removed.
                RefreshDrawableState();
            }
        }

        void SetupBindings()
        {
	        using (var set = this.CreateBindingSet<ProductView, WOTD.Shared.Mvvm.ViewModels.Extra.Purchase.ProductViewModel>())
	        {
                set.Bind(this).For(v => v.Selected).To(vm => vm.Selected);
                // The badge is hidden when its text is null or empty, and the fallback true keeps
                // it hidden when the binding has no value.
                set.Bind(_badge).For(v => v.BindHidden()).To(vm => vm.Badge).WithInlineConversion(b => string.IsNullOrEmpty(b)).WithFallback(true);
                set.Bind(_badge).To(vm => vm.Badge).WithFallback(string.Empty);
                set.Bind(_title).To(vm => vm.Title);
                set.Bind(_oldPrice).For(v => v.BindHidden()).To(vm => vm.OldPrice).WithInlineConversion(oldPrice => string.IsNullOrEmpty(oldPrice)).WithFallback(true);
                set.Bind(_oldPrice).To(vm => vm.OldPrice);
                set.Bind(_price).To(vm => vm.Price);
                set.Bind(_priceDescription).To(vm => vm.PriceDescription);
                // The command parameter is the DataContext read when SetupBindings runs, not a
                // value that follows later changes.
                set.Bind(this).For(v => v.BindClick()).To(vm => vm.SelectCommand).CommandParameter(DataContext);
	        }
        }

        protected override int[] OnCreateDrawableState(int extraSpace)
        {
            if (Discount)
            {
                // One extra slot is reserved so MergeDrawableStates has room for state_discount,
                // letting selectors that declare that state match.
                var drawableState = base.OnCreateDrawableState(extraSpace + 1);
                MergeDrawableStates(drawableState, new[] { Resource.Attribute.state_discount });
                return drawableState;
            }

            return base.OnCreateDrawableState(extraSpace);
        }
    }
}
