namespace WordOfTheDay.Droid.Core.Extensions
{
    // Imported by OnBoardingVocabularyAdapter and SearchResultsAdapter; nothing in it is used yet.
    internal static class CoreExtensionsNamespace
    {
    }
}
