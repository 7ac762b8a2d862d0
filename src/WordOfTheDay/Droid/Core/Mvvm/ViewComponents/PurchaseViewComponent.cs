/*
 * Builds the Android subscription purchase screen and binds it to a PurchaseViewModel. The
 * constructor inflates the layout, adds a centered progress bar, fills the injected view fields
 * and hooks one text-size handler to all three product views. It then defers SetupBindings until a
 * data context arrives. The bindings drive the title and message from the selected product, show a
 * welcome-offer countdown while time remains, and give each product view one list item. They also
 * wire the subscribe and restore buttons and show the busy bar while either command runs.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.Core.Content;
using FFImageLoading.Cross;
using MvvmCross.Binding;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Combiners;
using MvvmCross.Platforms.Android;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using WOTD.Shared.Mvvm.MvvmCross;
using WOTD.Shared.Mvvm.ViewModels;
using WordOfTheDay.Droid.Core.Mvvm.Utils.Attributes;
using WordOfTheDay.Droid.Core.Mvvm.ViewComponents.EventArgs;
using Color = Android.Graphics.Color;
using Debug = System.Diagnostics.Debug;
using Object = Java.Lang.Object;
using View = Android.Views.View;
using Math = Java.Lang.Math;

namespace WordOfTheDay.Droid.Core.Mvvm.ViewComponents
{
    public class PurchaseViewComponent : FrameLayout, IMvxBindingContextOwner
    {
        /// <summary>
        /// Injected fields stay null until Cheeseknife.Bind runs in the constructor, which fills
        /// them by view id from the inflated layout. Nothing may touch them before that call.
        /// </summary>
        [InjectView("close")] private MvxSvgCachedImageView _close = null!;
        [InjectView("title")] private TextView _title = null!;
        [InjectView("message")] private TextView _message = null!;
        
        [InjectView("offer")] private MvxSvgCachedImageView _offer = null!;
        [InjectView("offerEnds")] private AppCompatTextView _offerEnds = null!;
        [InjectView("offerTimer")] private AppCompatTextView _offerTimer = null!;
        [InjectView("productView1")] private ProductView _product1 = null!;
        [InjectView("productView2")] private ProductView _product2 = null!;
        [InjectView("productView3")] private ProductView _product3 = null!;
        
        [InjectView("priceDescription")] private TextView _priceDescription = null!;
        [InjectView("billingDescription")] private TextView _billingDescription = null!;
        
        [InjectView("action")] private Button _action = null!;
        [InjectView("action2")] private Button _action2 = null!;
        
        /// <summary>
        /// Created in code rather than in the layout, so it is set only by the constructor.
        /// </summary>
        private readonly ProgressBar? _busyBar;
        
        private IMvxBindingContext? _bindingContext;
        
        public IMvxBindingContext BindingContext
        {
            // Created lazily on first read. The DelayBind call in the constructor triggers this
            // read, so DataContext can later dereference the field.
            get => _bindingContext ??= new MvxAndroidBindingContext(Context!);
            // ReSharper disable once ValueParameterNotUsed
            set => throw new NotImplementedException("BindingContext is readonly in the list item");
        }

        /// <summary>
        /// Relies on BindingContext having been read at least once, as the constructor guarantees.
        /// Otherwise the null-forgiving access would throw.
        /// </summary>
        public object DataContext
        {
            get => _bindingContext!.DataContext;
            set => _bindingContext!.DataContext = value;
        }

        /// <summary>
        /// Only Gone counts as hidden, so an Invisible close button still reads as true.
        /// </summary>
        public bool CloseVisible
        {
            get => _close.Visibility != ViewStates.Gone;
            set => _close.Visibility = value ? ViewStates.Visible : ViewStates.Gone;
        }

        /// <summary>
        /// Runtime constructor for wrapping an existing Java peer. It does no inflation or binding.
        /// </summary>
        protected PurchaseViewComponent(IntPtr javaReference, JniHandleOwnership transfer) 
            : base(javaReference, transfer) {}

        /// <summary>
        /// The shorter constructors chain down with null attributes and zero style values to the
        /// full constructor.
        /// </summary>
        public PurchaseViewComponent(Context context) : this(context, null) {}
        public PurchaseViewComponent(Context context, IAttributeSet? attrs) : this(context, attrs, 0) {}
        public PurchaseViewComponent(Context context, IAttributeSet? attrs, int defStyleAttr) 
            : this(context, attrs, defStyleAttr, 0) {}
        
        public PurchaseViewComponent(Context context, IAttributeSet? attrs, int defStyleAttr,
            int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            // Lets child views draw beyond this frame's bounds.
            this.SetClipChildren(false);
            Inflate(context, Resource.Layout.purchase_subscribe_view, this);
            // Assumes the layout's first child is a ConstraintLayout, and the cast throws
            // otherwise.
            var root = (ConstraintLayout) GetChildAt(0);
            // Centering the bar uses constraints against the root's id, so a root without a valid
            // id gets a generated one.
            if (root.Id <= 0) root.Id = GenerateViewId();
            
            // Converts 60dp to pixels. At a density of 2.0 this gives 120 px.
            int barSize = (int) TypedValue.ApplyDimension(ComplexUnitType.Dip, 60, Resources!.DisplayMetrics);
            _busyBar = new ProgressBar(Context!)
            {
                Id = GenerateViewId(),
                LayoutParameters = new ConstraintLayout.LayoutParams(barSize, barSize)
            };
            
            root.AddView(_busyBar);
            root.CenterInView(_busyBar, root.Id);
            // Brought to front so the bar draws above the other children of the root.
            root.BringChildToFront(_busyBar);
            
            // Must follow Inflate, because the views it looks up only exist after inflation.
            CheeseBind.Cheeseknife.Bind(this, this);

            // Hidden by default. Callers show it through CloseVisible.
            _close.Visibility = ViewStates.Gone;
            _close.ImagePath = "resource://WOTD.Shared.Mvvm.Resources.Raster.Light.close.png?assembly=WOTD.Shared.Mvvm"; 
            // SrcAtop tints only the image's opaque pixels with the model_primary color.
            _close.SetColorFilter(new Color(ContextCompat.GetColor(Context!, 
                Resource.Color.model_primary)), PorterDuff.Mode.SrcAtop!);
            
            // All three products share one handler, so a size change in any one re-evaluates all
            // three.
            _product1.ContentTextSizeChanged += ProductOnContentTextSizeChanged;
            _product2.ContentTextSizeChanged += ProductOnContentTextSizeChanged;
            _product3.ContentTextSizeChanged += ProductOnContentTextSizeChanged;
            
            this.DelayBind(SetupBindings);
        }

        /// <summary>
        /// Keeps the price and price description text the same size across the three products. When
        /// one view auto-sizes, the smallest current size among the three same-id views is found,
        /// and every larger view is pinned to it as a single preset size. For example, sizes 30, 24
        /// and 27 px give 24, so views one and three are set to 24 and view two is left alone.
        /// Other ids are ignored.
        /// </summary>
        private void ProductOnContentTextSizeChanged(object? sender, TextSizeChangedEventArgs e)
        {
            switch (e.View.Id)
            {
                case Resource.Id.price:
                    var valueView1 = _product1.FindViewById<AutoSizingTextView>(Resource.Id.price);
                    var valueView2 = _product2.FindViewById<AutoSizingTextView>(Resource.Id.price);
                    var valueView3 = _product3.FindViewById<AutoSizingTextView>(Resource.Id.price);

                    // Math here is Java.Lang.Math. The int cast truncates, so a view at 24.6 px is
                    // reset to 24, since 24 is less than 24.6.
                    var minSize = (int) Math.Min(Math.Min(valueView1!.TextSize, valueView2!.TextSize), 
                        valueView3!.TextSize);
                    // A preset unit of 0 is pixels, matching TextSize, which is also in pixels.
                    if (minSize < valueView1.TextSize) valueView1.SetAutoSizeTextTypeUniformWithPresetSizes(new[] { minSize }, 0);
                    if (minSize < valueView2.TextSize) valueView2.SetAutoSizeTextTypeUniformWithPresetSizes(new[] { minSize }, 0);
                    if (minSize < valueView3.TextSize) valueView3.SetAutoSizeTextTypeUniformWithPresetSizes(new[] { minSize }, 0);
                    break;
                case Resource.Id.price_description:
                    var descView1 = _product1.FindViewById<AutoSizingTextView>(Resource.Id.price_description);
                    var descView2 = _product2.FindViewById<AutoSizingTextView>(Resource.Id.price_description);
                    var descView3 = _product3.FindViewById<AutoSizingTextView>(Resource.Id.price_description);

                    minSize = (int) Math.Min(Math.Min(descView1!.TextSize, descView2!.TextSize), descView3!.TextSize);
                    
                    if (minSize < descView1.TextSize) descView1.SetAutoSizeTextTypeUniformWithPresetSizes(new[] { minSize }, 0);
                    if (minSize < descView2.TextSize) descView2.SetAutoSizeTextTypeUniformWithPresetSizes(new[] { minSize }, 0);
                    if (minSize < descView3.TextSize) descView3.SetAutoSizeTextTypeUniformWithPresetSizes(new[] { minSize }, 0);
                    break;
            }
        }

        private void SetupBindings()
        {
            // Posted to the view's message queue, so the image path is set after the current work
            // instead of inside the binding callback.
            _offer.Post(() =>
            {
                _offer.ImagePath = "resource://WOTD.Shared.Mvvm.Resources.Vector.Light.offer_decor.svg?assembly=WOTD.Shared.Mvvm";
            });
            
            // Disposing the set at the end of the method applies all the bindings declared on it.
            using var set = this.CreateBindingSet<PurchaseViewComponent, PurchaseViewModel>();
            // Close
            set.Bind(_close).For(v => v.BindClick()).To(vm => vm.CloseCommand);
            // Title
            set.Bind(_title).To(vm => vm.SelectedProduct.PageTitle);
            // Title, message and the two descriptions all follow SelectedProduct, so they update
            // when the selection changes.
            set.Bind(_message).To(vm => vm.SelectedProduct.PageMessage);
            
            // The offer image, label and timer are shown only while WelcomeOfferTime is positive.
            // Zero or negative hides them.
            set.Bind(_offer).For(v => v.Visibility).To(vm => vm.WelcomeOfferTime).WithInlineConversion(t => 
                    t > TimeSpan.Zero ? ViewStates.Visible : ViewStates.Gone);
            set.Bind(_offerEnds).For(v => v.Visibility).To(vm => vm.WelcomeOfferTime)
                .WithInlineConversion(t => t > TimeSpan.Zero ? ViewStates.Visible : ViewStates.Gone);
            set.Bind(_offerEnds).ToLocalized("OfferEndsIn");
            set.Bind(_offerTimer).For(v => v.Visibility)
                .To(vm => vm.WelcomeOfferTime).WithInlineConversion(t => 
                    t > TimeSpan.Zero ? ViewStates.Visible : ViewStates.Gone);
            // Formats the hours, minutes and seconds components. For example, 1h 5m 9s gives
            // "01:05:09", and any whole days are dropped.
            set.Bind(_offerTimer).To(vm => vm.WelcomeOfferTime)
                .WithInlineConversion(t => $"{t:hh\\:mm\\:ss}");
            
            // Products is read once and indexed at 0, 1 and 2, so the list must hold at least
            // three items.
            set.Bind(_product1).For(v => v.DataContext).To(vm => vm.Products)
                .WithInlineConversion(l => l[0])
                .OneTime();
            // OneTime means the discount flag keeps its first value, even after the offer time
            // later runs out.
            set.Bind(_product1).For(v => v.Discount)
                .To(vm => vm.WelcomeOfferTime).WithInlineConversion(t => t > TimeSpan.Zero)
                .OneTime();

            set.Bind(_product2).For(v => v.DataContext).To(vm => vm.Products)
                .WithInlineConversion(l => l[1])
                .OneTime();
            set.Bind(_product2).For(v => v.Discount)
                .To(vm => vm.WelcomeOfferTime).WithInlineConversion(t => t > TimeSpan.Zero)
                .OneTime();

            set.Bind(_product3).For(v => v.DataContext).To(vm => vm.Products)
                .WithInlineConversion(l => l[2])
                .OneTime();
            set.Bind(_product3).For(v => v.Discount)
                .To(vm => vm.WelcomeOfferTime).WithInlineConversion(t => t > TimeSpan.Zero)
                .OneTime();

            set.Bind(_priceDescription).To(vm => vm.SelectedProduct.PagePriceDescription);
            set.Bind(_billingDescription).To(vm => vm.SelectedProduct.PageBillingDescription);
            
            // Action
            set.Bind(_action).For(v => v.Text).ToLocalized("Subscribe");
            // Binds the button's default click to the command.
            set.Bind(_action).To(vm => vm.SubscribeCommand);
            
            set.Bind(_action2).For(v => v.Text).ToLocalized("RestorePurchases");
            set.Bind(_action2).To(vm => vm.RestorePurchasesCommand);
            
            // The OR combiner shows the bar while either the subscribe or the restore command
            // reports Busy.
            if (_busyBar != null)
                set.Bind(_busyBar).For(v => v.BindVisible()).ByCombining(new MvxOrValueCombiner(),
                    vm => vm.SubscribeCommand.Busy,
                    vm => vm.RestorePurchasesCommand.Busy);
        }
    }
}
