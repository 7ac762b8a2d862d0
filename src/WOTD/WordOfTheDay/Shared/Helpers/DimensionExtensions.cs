using Android.App;
using Android.Util;

namespace WordOfTheDay.Shared.Helpers
{
    public static class DimensionExtensions
    {
        /// <summary>
        /// Density-independent pixels to pixels on this screen.
        /// </summary>
        public static int Dp(this int dp) =>
            (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, dp, Application.Context.Resources.DisplayMetrics);
    }
}
