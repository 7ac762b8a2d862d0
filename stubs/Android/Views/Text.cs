// Stand-in for android.text (spannable strings, Html, text-change event args) and android.text.style spans:
// a span's range is checked against the text, but spans are neither kept nor rendered; text is plain text.
using System;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;
using Java.Lang;

namespace Android.Text
{
    [Flags]
    public enum SpanTypes
    {
        Composing = 256, ExclusiveExclusive = 33, ExclusiveInclusive = 34, InclusiveExclusive = 17, InclusiveInclusive = 18,
        MarkMark = 17, MarkPoint = 18, PointMark = 33, PointPoint = 34, Paragraph = 51
    }

    public interface ISpanned : ICharSequence { }
    public interface ISpannable : ISpanned { void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags); }
    public interface IEditable : ISpannable { }

    public partial class SpannableString : Java.Lang.Object, ISpannable
    {
        readonly string text;
        public SpannableString(string source) { text = source ?? ""; }
        public char CharAt(int index) => text[index];
        public int Length() => text.Length;
        public override string ToString() => text;
        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags)
        {
            // Android throws java.lang.IndexOutOfBoundsException here. This stub throws
            // System.IndexOutOfRangeException instead, so code that catches the Java exception
            // type will not catch it.
            if (start < 0 || end > text.Length || start > end)
                throw new IndexOutOfRangeException($"setSpan ({start} ... {end}) ends beyond length {text.Length}");
        }
    }

    public partial class SpannableStringBuilder : Java.Lang.Object, IEditable
    {
        readonly System.Text.StringBuilder text;
        public SpannableStringBuilder(string source) { text = new System.Text.StringBuilder(source ?? ""); }
        public char CharAt(int index) => text[index];
        public int Length() => text.Length;
        public override string ToString() => text.ToString();
        public SpannableStringBuilder Append(string s) { text.Append(s); return this; }
        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags)
        {
            if (start < 0 || end > text.Length || start > end) throw new IndexOutOfRangeException($"setSpan ({start} ... {end}) ends beyond length {text.Length}");
        }
    }

    public enum FromHtmlOptions { ModeLegacy = 0, ModeCompact = 63 }

    public static class Html
    {
        /// <summary>The text of the HTML: &lt;br&gt; and block ends become new lines, other tags go, entities are decoded.</summary>
        public static ISpanned FromHtml(string source) => FromHtml(source, FromHtmlOptions.ModeLegacy);
        /// <summary>
        /// The flags are ignored. Every block end gives one newline, and newlines at either end are
        /// trimmed. On Android, legacy mode separates blocks with a blank line, and the result can
        /// keep trailing newlines.
        /// </summary>
        public static ISpanned FromHtml(string source, FromHtmlOptions flags)
        {
            var s = Regex.Replace(source ?? "", @"\s+", " ");
            s = Regex.Replace(s, @"<br\s*/?>|</p>|</div>|</li>|</h\d>", "\n", RegexOptions.IgnoreCase);
            s = Regex.Replace(s, "<[^>]*>", "");
            return new SpannedText(WebUtility.HtmlDecode(s).Trim('\n', ' '));
        }
        sealed class SpannedText : SpannableString, ISpanned { public SpannedText(string s) : base(s) { } }
    }

    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(IEnumerable<char> text, int start, int beforeCount, int afterCount)
        {
            Text = text; Start = start; BeforeCount = beforeCount; AfterCount = afterCount;
        }
        /// <summary>The new text; ToString() gives it as a string.</summary>
        public IEnumerable<char> Text { get; }
        public int Start { get; }
        public int BeforeCount { get; }
        public int AfterCount { get; }
    }

    public class AfterTextChangedEventArgs : EventArgs
    {
        public AfterTextChangedEventArgs(IEditable editable) { Editable = editable; }
        public IEditable Editable { get; }
    }

    /// <summary>A string seen as the char sequence Xamarin hands to text events; ToString() gives the string.</summary>
    internal sealed class CharSequenceText : IEnumerable<char>
    {
        readonly string text;
        public CharSequenceText(string text) { this.text = text ?? ""; }
        public IEnumerator<char> GetEnumerator() => text.GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => text.GetEnumerator();
        public override string ToString() => text;
    }
}

namespace Android.Text.Style
{
    public class AbsoluteSizeSpan : Java.Lang.Object
    {
        public AbsoluteSizeSpan(int size) : this(size, false) { }
        public AbsoluteSizeSpan(int size, bool dip) { Size = size; Dip = dip; }
        public int Size { get; }
        public bool Dip { get; }
    }
}

namespace Android.Text.Method
{
    public interface IMovementMethod { }
    public class LinkMovementMethod : Java.Lang.Object, IMovementMethod
    {
        public static IMovementMethod Instance { get; } = new LinkMovementMethod();
    }
}

namespace AndroidX.Core.Text.Method
{
    public class LinkMovementMethodCompat : Android.Text.Method.LinkMovementMethod
    {
        public static new LinkMovementMethodCompat Instance { get; } = new LinkMovementMethodCompat();
    }
}
