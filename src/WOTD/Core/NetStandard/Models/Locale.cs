namespace WOTD.Core.NetStandard.Models
{
    /// <summary>
    /// Card languages.
    /// </summary>
    public enum Locale
    {
        En, Ru, Es, Fr, De, Ar, Bg, Ca, Cs, Da, El, Et, Fi, Hr, Hu, Id, It, Ja, Ko, Lt, Lv, Nb, Nl, Pl, PtBr, Ro,
        Sk, Sl, Sv, Th, Tr, Uk, Vi, Zh, Bn
    }

    public static class LocaleExtensions
    {
        /// <summary>
        /// The language tag sent to the server, e.g. "en" or "pt-br".
        /// </summary>
        public static string ToCode(this Locale locale)
        {
            var name = locale.ToString().ToLowerInvariant();
            return name.Length > 2 ? $"{name.Substring(0, 2)}-{name.Substring(2)}" : name;
        }
    }

    /// <summary>
    /// Where MainViewModel reads the cards from.
    /// </summary>
    public enum DataFlow
    {
        Network,
        Cache
    }
}
