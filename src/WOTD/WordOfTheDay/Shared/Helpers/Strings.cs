namespace WordOfTheDay.Shared.Helpers
{
    /// <summary>
    /// Texts of the card screen.
    /// </summary>
    public static class Strings
    {
        public static string SecondaryDefinitionsLabel => "Other meanings";
        public static string SecondaryDefinitionsLabelVisible => "Hide";
        public static string SecondaryDefinitionsLabelHidden => "Show";
    }
}
