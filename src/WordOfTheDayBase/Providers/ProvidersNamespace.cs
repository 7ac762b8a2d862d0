namespace WordOfTheDayBase.Providers
{
    // Imported by WebAPIService; nothing in it is used yet.
    internal static class ProvidersNamespace
    {
    }
}
