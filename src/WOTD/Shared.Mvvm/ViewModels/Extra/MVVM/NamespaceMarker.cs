namespace WOTD.Shared.Mvvm.ViewModels.Extra.MVVM
{
    /// <summary>
    /// Keeps this namespace in existence for the files that import it; nothing here is used.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}
