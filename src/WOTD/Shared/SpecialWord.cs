/*
 * A word entry inside a SpecialEvent, extending BaseWord with fields read from JSON through
 * RestSharp's DeserializeAs key names.
 */
using RestSharp.Deserializers;
using System;
using Wotd.Shared.Interfaces;

namespace Wotd.Shared
{
    public class SpecialWord : BaseWord
    {
        [DeserializeAs(Name = "id")]
        public int Id { get; set; }
        
        /// <summary>
        /// Holds the number sent in JSON; this class does no conversion to a named value.
        /// </summary>
        [DeserializeAs(Name = "partOfSpeech")]
        public int PartOfSpeech { get; set; }

        [DeserializeAs(Name = "cellTitle")]
        public string CellTitle { get; set; }

        [DeserializeAs(Name = "word")]
        public string Word { get; set; }

        [DeserializeAs(Name = "definition")]
        public string Definition { get; set; }

        [DeserializeAs(Name = "example")]
        public string Example { get; set; }

        [DeserializeAs(Name = "imageUrl")]
        public string ImageUrl { get; set; }

        [DeserializeAs(Name = "date")]
        public DateTime Date { get; set; }

        /// <summary>
        /// A nested "promotion" object is deserialized into a Promotion with its own key mappings.
        /// </summary>
        [DeserializeAs(Name = "promotion")]
        public Promotion Promotion { get; set; }
    }
}
