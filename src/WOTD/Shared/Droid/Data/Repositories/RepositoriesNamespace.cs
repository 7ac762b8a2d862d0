namespace Wotd.Shared.Droid.Data.Repositories
{
    // Imported by C, RandomSampleExtensions and WordsList; nothing in it is used yet.
    internal static class RepositoriesNamespace
    {
    }
}
