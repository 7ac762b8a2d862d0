/*
 * Turns string keys into localized Android string resources and maps each AppLanguage value to a
 * language code, a hashtag word and a CultureInfo. Get resolves a key to a resource id through
 * GetResourceId, then reads that resource, so the text follows the resource locale. The three
 * language switches share one fallback: any AppLanguage value without its own case gets the
 * English result.
 */
using Android.Content.Res;
using Android.App;
using Android.Content;
using System.Globalization;
using Android.Preferences;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using WOTD.Shared.Mvvm.Models.Enums;
using WordOfTheDay.Droid;

namespace Wotd.Shared
{
    public static class Localization
    {
        /// <summary>
        /// Never throws for an unknown key: GetResourceId sends such a key to the empty resource,
        /// so callers get that resource's text instead.
        /// </summary>
        public static string Get(string key)
        {
            // Uses the application-wide context, so this works without an Activity, and the locale
            // comes from that context's resources.
            var context = Application.Context;
            return context.Resources.GetString(GetResourceId(key));
        }

        /// <summary>
        /// Each case returns the resource whose name matches the key exactly. Matching is
        /// case-sensitive, so "Noun" falls to the default, and a null key also reaches the default
        /// because no case is null.
        /// </summary>
        private static int GetResourceId(string key)
        {
            switch (key)
            {
                case "wait_please":
                    return Resource.String.wait_please;
                case "word_of_the_day_updating_base":
                    return Resource.String.word_of_the_day_updating_base;
                case "check_internet_connection":
                    return Resource.String.check_internet_connection;
                case "cant_update_data":
                    return Resource.String.cant_update_data;
                case "noun":
                    return Resource.String.noun;
                case "verb":
                    return Resource.String.verb;
                case "adjective":
                    return Resource.String.adjective;
                case "adverb":
                    return Resource.String.adverb;
                case "pronoun":
                    return Resource.String.pronoun;
                case "share_message":
                    return Resource.String.share_message;
                case "do_you_want_to_share":
                    return Resource.String.do_you_want_to_share;
                case "word_of_the_day":
                    return Resource.String.word_of_the_day;
                case "word_list":
                    return Resource.String.word_list;
                case "all_words":
                    return Resource.String.all_words;
                case "popular_words":
                    return Resource.String.popular_words;
                case "favorites":
                    return Resource.String.favorites;
                case "version":
                    return Resource.String.version;
                case "speak_now":
                    return Resource.String.speak_now;
                case "email_app":
                    return Resource.String.email_app;
                case "voice_search_lang":
                    return Resource.String.voice_search_lang;
                case "sharing_text_quiz":
                    return Resource.String.sharing_text_quiz;
                case "share_with_friends":
                    return Resource.String.share_with_friends;
                // Keys from here to pt_pt_female are built as language_region_male or
                // language_region_female, and each maps to the resource of the same name.
                case "en_us_male":
                    return Resource.String.en_us_male;
                case "en_us_female":
                    return Resource.String.en_us_female;
                case "en_gb_male":
                    return Resource.String.en_gb_male;
                case "en_gb_female":
                    return Resource.String.en_gb_female;
                case "en_ca_male":
                    return Resource.String.en_ca_male;
                case "en_ca_female":
                    return Resource.String.en_ca_female;
                case "en_au_male":
                    return Resource.String.en_au_male;
                case "en_au_female":
                    return Resource.String.en_au_female;
                case "en_in_male":
                    return Resource.String.en_in_male;
                case "en_in_female":
                    return Resource.String.en_in_female;

                // Spanish
                case "es_es_male":
                    return Resource.String.es_es_male;
                case "es_es_female":
                    return Resource.String.es_es_female;
                case "es_mx_male":
                    return Resource.String.es_mx_male;
                case "es_mx_female":
                    return Resource.String.es_mx_female;
                // French
                case "fr_fr_male":
                    return Resource.String.fr_fr_male;
                case "fr_fr_female":
                    return Resource.String.fr_fr_female;
                case "fr_ca_male":
                    return Resource.String.fr_ca_male;
                case "fr_ca_female":
                    return Resource.String.fr_ca_female;
                // Russian
                case "ru_ru_male":
                    return Resource.String.ru_ru_male;
                case "ru_ru_female":
                    return Resource.String.ru_ru_female;
                // Portuguese
                case "pt_br_male":
                    return Resource.String.pt_br_male;
                case "pt_br_female":
                    return Resource.String.pt_br_female;
                // Only the female entry exists for pt_pt, so "pt_pt_male" is not listed and
                // resolves to the empty resource.
                case "pt_pt_female":
                    return Resource.String.pt_pt_female;
                case "search":
                    return Resource.String.search;
                // Unlisted keys land here, so adding a new string resource needs a matching case
                // above, or Get quietly returns the empty text.
                default:
                    return Resource.String.empty;
            }
        }

        /// <summary>
        /// Returns a two-letter ISO 639-1 code for the app language; PO gives "pt", not the enum's
        /// own letters.
        /// </summary>
        public static string GetLanguageCode(AppLanguage language)
        {
            switch (language)
            {
                case AppLanguage.EN:
                    return "en";
                case AppLanguage.FR:
                    return "fr";
                case AppLanguage.ES:
                    return "es";
                case AppLanguage.RU:
                    return "ru";
                case AppLanguage.PO:
                    return "pt";
                // Any value without a case, such as an integer cast to AppLanguage, is treated as
                // English.
                default:
                    return "en";
            }
        }

        /// <summary>
        /// Returns a hashtag word in the app language, without a leading '#'.
        /// </summary>
        public static string GetLanguageHashTag(AppLanguage language)
        {
            switch (language)
            {
                case AppLanguage.EN:
                    return "wordoftheday";
                case AppLanguage.FR:
                    return "motdujour";
                case AppLanguage.ES:
                    return "palabradeldia";
                case AppLanguage.RU:
                    return "словодня";
                case AppLanguage.PO:
                    return "palavradedia";
                default:
                    return "wordoftheday";
            }
        }

        /// <summary>
        /// Builds a new CultureInfo on every call, so the caller can change the result without
        /// affecting anyone else.
        /// </summary>
        public static CultureInfo GetCulture(AppLanguage language)
        {
            switch (language)
            {
                // English maps to British rather than US conventions, e.g. short dates print the
                // day before the month under this culture.
                case AppLanguage.EN:
                    return new CultureInfo("en-GB");
                case AppLanguage.FR:
                    return new CultureInfo("fr-FR");
                case AppLanguage.ES:
                    return new CultureInfo("es-ES");
                case AppLanguage.RU:
                    return new CultureInfo("ru-RU");
                case AppLanguage.PO:
                    // Portuguese uses the European pt-PT culture, while GetLanguageCode gives
                    // plain "pt" for the same value.
                    return new CultureInfo("pt-PT");
                default:
                    return new CultureInfo("en-GB");
            }
        }
    }
}
