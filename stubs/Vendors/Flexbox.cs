// Stand-in for Google.Flexbox: a RecyclerView layout manager that only carries its flex settings (no measuring here).
using Android.Content;
using AndroidX.RecyclerView.Widget;

namespace Google.Flexbox
{
    public static class FlexDirection { public const int Row = 0, RowReverse = 1, Column = 2, ColumnReverse = 3; }
    /// <summary>
    /// SpaceEvenly (5), which the flexbox library defines, is missing here.
    /// </summary>
    public static class JustifyContent { public const int FlexStart = 0, FlexEnd = 1, Center = 2, SpaceBetween = 3, SpaceAround = 4; }
    public static class AlignItems { public const int FlexStart = 0, FlexEnd = 1, Center = 2, Baseline = 3, Stretch = 4; }

    public class FlexboxLayoutManager : RecyclerView.LayoutManager
    {
        /// <summary>
        /// The context is ignored.
        /// </summary>
        public FlexboxLayoutManager(Context context) { }

        public int FlexDirection { get; set; } = Flexbox.FlexDirection.Row;
        public int JustifyContent { get; set; } = Flexbox.JustifyContent.FlexStart;
        public int AlignItems { get; set; } = Flexbox.AlignItems.FlexStart;

        public override RecyclerView.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(RecyclerView.LayoutParams.WrapContent, RecyclerView.LayoutParams.WrapContent);

        public new class LayoutParams : RecyclerView.LayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
        }
    }
}
