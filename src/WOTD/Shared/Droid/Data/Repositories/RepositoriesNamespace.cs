namespace Wotd.Shared.Droid.Data.Repositories
{
    // Imported by Constants, RandomSampleExtensions and WordsList; nothing in it is used yet.
    internal static class RepositoriesNamespace
    {
    }
}
