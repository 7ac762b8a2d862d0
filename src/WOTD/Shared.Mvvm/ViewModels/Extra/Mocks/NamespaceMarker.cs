namespace WOTD.Shared.Mvvm.ViewModels.Extra.Mocks
{
    /// <summary>
    /// Keeps this namespace in existence for the files that import it; nothing here is used.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}
