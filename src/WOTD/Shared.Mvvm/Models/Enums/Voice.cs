/*
 * Pronunciation voices, keyed through their Description attributes.
 */
using System.ComponentModel;

namespace WOTD.Shared.Mvvm.Models.Enums
{
    /// <summary>
    /// Pronunciation voices; the description is the stored value, the string key and (with dashes) the listen API voice.
    /// </summary>
    public enum Voice
    {
        /// <summary>
        /// With no explicit values, declaration order fixes the underlying integers: FemaleEnUs is
        /// 0, MaleEnUs is 1, and so on to FemalePtPt at 22. Inserting or reordering members shifts
        /// the numbers of the later ones, so anything that keeps the integer form would read a
        /// different voice.
        /// </summary>
        [Description("en_us_female")] FemaleEnUs,
        [Description("en_us_male")] MaleEnUs,
        [Description("en_gb_male")] MaleEnGb,
        [Description("en_gb_female")] FemaleEnGb,
        [Description("en_ca_male")] MaleEnCa,
        [Description("en_ca_female")] FemaleEnCa,
        [Description("en_au_male")] MaleEnAu,
        [Description("en_au_female")] FemaleEnAu,
        [Description("en_in_male")] MaleEnIn,
        [Description("en_in_female")] FemaleEnIn,
        [Description("es_es_male")] MaleEsEs,
        [Description("es_es_female")] FemaleEsEs,
        [Description("es_mx_male")] MaleEsMx,
        [Description("es_mx_female")] FemaleEsMx,
        [Description("fr_fr_male")] MaleFrFr,
        [Description("fr_fr_female")] FemaleFrFr,
        [Description("fr_ca_male")] MaleFrCa,
        [Description("fr_ca_female")] FemaleFrCa,
        [Description("ru_ru_male")] MaleRuRu,
        [Description("ru_ru_female")] FemaleRuRu,
        [Description("pt_br_male")] MalePtBr,
        [Description("pt_br_female")] FemalePtBr,
        /// <summary>
        /// For the listen API the description with dashes would be, for example, "pt-pt-female".
        /// </summary>
        [Description("pt_pt_female")] FemalePtPt
    }
}
