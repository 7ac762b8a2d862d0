using System;
using MvvmCross.Binding.BindingContext;

namespace WOTD.Shared.Mvvm.MvvmCross
{
    public static class BindingExtensions
    {
        /// <summary>
        /// Binds the target property to the localized text of key, read from the view model's Localization.
        /// </summary>
        public static MvxFluentBindingDescription<TTarget, TSource> ToLocalized<TTarget, TSource>(
            this MvxFluentBindingDescription<TTarget, TSource> description, string key) where TTarget : class =>
            description.To($"{nameof(ViewModels.Base.BaseViewModel.Localization)}[{key}]");

        public static MvxFluentBindingDescription<TTarget, TSource> WithInlineConversion<TTarget, TSource, TFrom, TTo>(
            this MvxFluentBindingDescription<TTarget, TSource> description, Func<TFrom, TTo> convert,
            Func<TTo, TFrom> convertBack = null) where TTarget : class =>
            description.WithConversion(new InlineValueConverter<TFrom, TTo>(convert, convertBack));

        /// <summary>
        /// For untyped lambdas: the value arrives as dynamic, e.g. t => t > TimeSpan.Zero.
        /// </summary>
        public static MvxFluentBindingDescription<TTarget, TSource> WithInlineConversion<TTarget, TSource>(
            this MvxFluentBindingDescription<TTarget, TSource> description, Func<dynamic, object> convert)
            where TTarget : class =>
            description.WithConversion(new InlineValueConverter<object, object>(v => convert(v)));
    }
}
