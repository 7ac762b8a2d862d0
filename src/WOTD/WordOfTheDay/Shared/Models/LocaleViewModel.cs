/*
 * Shows the language's native name with its first letter upper-cased, falling back to the bare
 * language code.
 */
using System.Globalization;
using WOTD.Core.NetStandard.Models;

namespace WordOfTheDay.Shared.Models
{
    /// <summary>
    /// A card language as a spinner item; ToString is its name in that language.
    /// </summary>
    public class LocaleViewModel : Java.Lang.Object
    {
        readonly Locale _locale;

        public LocaleViewModel(Locale locale)
        {
            _locale = locale;
        }

        public Locale GetLocale() => _locale;

        public override string ToString()
        {
            var code = _locale.ToCode();
            try
            {
                var name = CultureInfo.GetCultureInfo(code).NativeName;
                // An empty name falls back to the code; only the first letter changes case, so
                // "español" shows as "Español".
                return string.IsNullOrEmpty(name) ? code : char.ToUpper(name[0]) + name.Substring(1);
            }
            catch (CultureNotFoundException)
            {
                // A code that has no known culture also shows as itself.
                return code;
            }
        }
    }
}
