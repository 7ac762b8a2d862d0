// Stand-in for MvvmCross.Converters, MvvmCross.Binding.Combiners and MvvmCross.Binding.Extensions: value converters, the Or/Not combiners, non-generic Count.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MvvmCross.Converters;

namespace MvvmCross.Converters
{
    public static class MvxBindingConstant
    {
        /// <summary>The source could not be read (a null along the path, a failed conversion).</summary>
        public static readonly object UnsetValue = new object();
        /// <summary>Leave the target as it is.</summary>
        public static readonly object DoNothing = new object();
    }

    public interface IMvxValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);
        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }
}

namespace MvvmCross.Binding.Combiners
{
    /// <summary>Combines the values read from several source paths into one target value.</summary>
    public interface IMvxValueCombiner
    {
        object Combine(IList<object> values);
    }

    public abstract class MvxValueCombiner : IMvxValueCombiner
    {
        public abstract object Combine(IList<object> values);

        public static bool IsTrue(object value) => value switch
        {
            null => false,
            bool b => b,
            string s => s.Length > 0,
            IConvertible c when value.GetType().IsPrimitive || value is decimal => c.ToDouble(CultureInfo.InvariantCulture) != 0,
            _ => value != MvxBindingConstant.UnsetValue
        };
    }

    public class MvxOrValueCombiner : MvxValueCombiner
    {
        public override object Combine(IList<object> values) => values.Any(IsTrue);
    }

    public class MvxNotValueCombiner : MvxValueCombiner
    {
        public override object Combine(IList<object> values) =>
            values.Count == 0 || values[0] == MvxBindingConstant.UnsetValue ? MvxBindingConstant.UnsetValue : !IsTrue(values[0]);
    }
}

namespace MvvmCross.Binding.Extensions
{
    public static class MvxEnumerableExtensions
    {
        public static int Count(this IEnumerable items)
        {
            if (items is ICollection c) return c.Count;
            var n = 0;
            foreach (var _ in items) n++;
            return n;
        }
    }
}
