namespace WOTD.Shared.Mvvm.Models.Word
{
    /// <summary>
    /// Keeps this namespace in existence for the using alias that names it; words themselves are Wotd.Shared.Word.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}
