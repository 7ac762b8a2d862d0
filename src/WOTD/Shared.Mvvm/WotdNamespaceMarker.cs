namespace Wotd.Shared.Mvvm
{
    /// <summary>
    /// Keeps this namespace (lower-case Wotd) in existence for the word list fragments that import it.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}
