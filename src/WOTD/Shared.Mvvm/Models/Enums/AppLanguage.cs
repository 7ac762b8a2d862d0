namespace WOTD.Shared.Mvvm.Models.Enums
{
    /// <summary>
    /// The content language of a build; the alias names parse and compare as the same values.
    /// </summary>
    public enum AppLanguage
    {
        EN = 0,
        FR = 1,
        ES = 2,
        RU = 3,
        PO = 4,
        en = EN,
        En = EN,
        English = EN,
        French = FR,
        Spanish = ES,
        Russian = RU,
        Portuguese = PO
    }
}
