namespace WOTD.Shared.Mvvm.Models.Enums
{
    /// <summary>
    /// Part of speech as the words API sends it (field wc); the lower-cased name is the string key.
    /// </summary>
    public enum WordClass
    {
        Noun = 1,
        Verb = 2,
        Adjective = 3,
        Adverb = 4,
        Pronoun = 5
    }
}
