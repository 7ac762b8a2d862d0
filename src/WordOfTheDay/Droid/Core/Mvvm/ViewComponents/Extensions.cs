/*
 * Extension helpers for styling framework widgets and laying out views. Below Android Q the static
 * constructor finds two private NumberPicker fields by reflection, and SetDivider and
 * SetDividerHeight write to them. On Q and later those fields stay null: SetDivider does nothing
 * and SetDividerHeight uses the public SelectionDividerHeight property. ApplyCustomStyle looks up
 * a TimePicker's inner views by framework id and feeds its three NumberPickers through those two
 * helpers. The other methods adjust constraints, backgrounds, outlines and SVG colors.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Extensions;
using AndroidX.ConstraintLayout.Widget;
using FFImageLoading.Cross;
using Java.Lang;
using Java.Lang.Reflect;
using Object = Java.Lang.Object;

namespace WordOfTheDay.Droid.Core.Mvvm.ViewComponents
{
    public static class Extensions
    {
        static readonly Field DividerField;
        static readonly Field DividerHeightField;

        static Extensions()
        {
            // Reflection runs only once per process and only on older APIs; on newer ones both
            // Field references remain null, which the helpers below test for.
            if (Build.VERSION.SdkInt < BuildVersionCodes.Q)
            {
                using (var clazz = Class.FromType(typeof(NumberPicker))) 
                {
                    DividerField = clazz.GetDeclaredField("mSelectionDivider");
                    // Making the fields accessible is required before Set can write to a private
                    // member.
                    DividerField.Accessible = true;
                    DividerHeightField = clazz.GetDeclaredField("mSelectionDividerHeight");
                    DividerHeightField.Accessible = true;
                }
            }
        }

        public static NumberPicker SetDivider(this NumberPicker numberPicker, Drawable dividerDrawable)
        {
	        // On Q and later DividerField is null, so the drawable is ignored.
	        DividerField?.Set(numberPicker, dividerDrawable);
	        return numberPicker;
        }

        public static NumberPicker SetDividerHeight(this NumberPicker numberPicker, int height)
        {
	        if (DividerHeightField != null)
	        {
		        DividerHeightField.Set(numberPicker, height);
			}
	        else
	        {
				numberPicker.SelectionDividerHeight = height;
			}

	        return numberPicker;
        }

        /// <summary>
        /// Assumes the picker's inflated layout contains the framework ids divider,
        /// timePickerLayout, amPm, hour and minute. Each looked-up view is wrapped in using so its
        /// managed wrapper is disposed when its block ends.
        /// </summary>
        public static void ApplyCustomStyle(this TimePicker timePicker, Drawable dividerDrawable, int dividerHeight)
        {
	        var resId = timePicker.Context.Resources.GetIdentifier("android:id/divider", null, null);
	        using (var divider = timePicker.FindViewById<TextView>(resId))
	        {
		        divider.Visibility = ViewStates.Gone;

				resId = timePicker.Context.Resources.GetIdentifier("android:id/timePickerLayout", null, null);
		        using (var timePickerLayout = timePicker.FindViewById<LinearLayout>(resId))
		        {
					// The first child of the picker layout loses all padding.
					using (var parent = timePickerLayout.GetChildAt(0))
					{
                        parent.SetPadding(0, 0, 0, 0);

						var daytimeResId = timePicker.Context.Resources.GetIdentifier("android:id/amPm", null, null);
						using (var daytime = timePicker.FindViewById<NumberPicker>(daytimeResId))
						{
							using (var daytimeLayoutParams = (ViewGroup.MarginLayoutParams)daytime.LayoutParameters)
							{
								daytimeLayoutParams.MarginStart = 0;
								// The modified params are assigned back so the view picks up the
								// zero start margin.
								daytime.LayoutParameters = daytimeLayoutParams;

								resId = timePicker.Context.Resources.GetIdentifier("android:id/hour", null, null);
								using (var hourPicker = timePicker.FindViewById<NumberPicker>(resId))
								{
									// Each call returns the same picker, which allows the chained
									// divider height call.
									hourPicker
										.SetDivider(dividerDrawable)
										.SetDividerHeight(dividerHeight);

									resId = timePicker.Context.Resources.GetIdentifier("android:id/minute", null, null);
									using (var minutesPicker = timePicker.FindViewById<NumberPicker>(resId))
									{
										minutesPicker
											.SetDivider(dividerDrawable)
											.SetDividerHeight(dividerHeight);

										// The AM/PM picker is styled inside the innermost block
										// because its wrapper is still undisposed there.
										daytime
											.SetDivider(dividerDrawable)
											.SetDividerHeight(dividerHeight);
									}
								}
							}
						}
					}
				}
	        }
		}

        /// <summary>
        /// Copies the layout's current constraints, pins all four edges of view to the same edges
        /// of relativeViewId, and applies the result back. This centers view over that sibling.
        /// view needs a valid Id. The method returns parent, not view.
        /// </summary>
        public static View CenterInView<T>(this T parent, View view, int relativeViewId) where T : ConstraintLayout
        {
	        var constraintSet = new ConstraintSet();
	        constraintSet.Clone(parent);
	        constraintSet.Connect(view.Id, ConstraintSet.Top, relativeViewId, ConstraintSet.Top); 
	        constraintSet.Connect(view.Id, ConstraintSet.Bottom, relativeViewId, ConstraintSet.Bottom);
	        constraintSet.Connect(view.Id, ConstraintSet.Start, relativeViewId, ConstraintSet.Start);
	        constraintSet.Connect(view.Id, ConstraintSet.End, relativeViewId, ConstraintSet.End);
	        constraintSet.ApplyTo(parent);

	        return parent;
        }

        /// <summary>
        /// Replaces the background with a rounded GradientDrawable; only a solid ColorDrawable
        /// background keeps its color, and any other background is dropped without its color.
        /// </summary>
        public static void SetCornerRadius(this View view, float radius)
        {
	        using (var drawable = new GradientDrawable())
	        {
                drawable.SetCornerRadius(radius);
		        var background = view.Background as ColorDrawable;
		        if (background != null)
		        {
			        drawable.SetColor(background.Color);
		        }
	    
		        view.Background = drawable;
	        }
        }

        public static void ClipBackgroundOutline(this View view)
        {
	        if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
	        {
		        // Clipping to the background outline makes rounded backgrounds such as the one
		        // from SetCornerRadius also clip the view's content; before Lollipop nothing is
		        // done.
		        view.OutlineProvider = ViewOutlineProvider.Background;
		        view.ClipToOutline = true;
	        }
        }

        /// <summary>
        /// Only the two exact attribute strings for black fill are rewritten in the SVG source.
        /// Each is replaced with the color's packed int written as hex, so other fills keep their
        /// colors.
        /// </summary>
        public static void Tint(this MvxSvgCachedImageView svgCachedImageView, Color color)
        {
	        svgCachedImageView.ReplaceStringMap = new System.Collections.Generic.Dictionary<string, string>
	        {
		        {"fill=\"black\"", $"fill=\"#{Integer.ToHexString((int)color)}\""},
		        {"fill=\"#000000\"", $"fill=\"#{Integer.ToHexString((int)color)}\""}
	        };
        }
    }
}
