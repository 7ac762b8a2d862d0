/*
 * An IMvxValueConverter built from one or two delegates, for inline conversions in fluent
 * bindings.
 */
using System;
using System.Globalization;
using MvvmCross.Converters;

namespace WOTD.Shared.Mvvm.MvvmCross
{
    /// <summary>
    /// A value converter made of delegates; a value of another type (e.g. null) converts as default(TFrom).
    /// </summary>
    public class InlineValueConverter<TFrom, TTo> : IMvxValueConverter
    {
        private readonly Func<TFrom, TTo> _convert;
        private readonly Func<TTo, TFrom> _convertBack;

        public InlineValueConverter(Func<TFrom, TTo> convert, Func<TTo, TFrom> convertBack = null)
        {
            _convert = convert;
            _convertBack = convertBack;
        }

        /// <summary>
        /// Example: with TFrom int, the string "5" is not an int, so convert receives 0 rather than
        /// 5.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            _convert(value is TFrom from ? from : default);

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A two-way binding needs a convertBack delegate. Without one, any write from the view
            // to the view model throws here.
            if (_convertBack == null)
                throw new NotSupportedException("The conversion has no way back");
            return _convertBack(value is TTo to ? to : default);
        }
    }
}
