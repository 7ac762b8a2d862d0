namespace WOTD.Shared.Threading
{
    /// <summary>
    /// Keeps this namespace in existence for the views that import it; Forget() lives in Wotd.Shared.TaskExtensions.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}
