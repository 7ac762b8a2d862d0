/*
 * An event record deserialized from JSON, holding its id, numeric type, alias, start and end
 * dates, a background image link and its list of SpecialWord entries.
 */
using RestSharp.Deserializers;
using System;
using System.Collections.Generic;

namespace Wotd.Shared
{
    public class SpecialEvent
    {
        [DeserializeAs(Name = "id")]
        public int Id { get; set; }

        [DeserializeAs(Name = "type")]
        public int Type { get; set; }

        [DeserializeAs(Name = "alias")]
        public string Alias { get; set; }

        [DeserializeAs(Name = "startDate")]
        public DateTime StartDate { get; set; }

        [DeserializeAs(Name = "endDate")]
        public DateTime EndDate { get; set; }

        /// <summary>
        /// Also marked for Json.NET, so this property uses the "bgImageUrl" key there too; the
        /// other properties use their own names under Json.NET.
        /// </summary>
        [DeserializeAs(Name = "bgImageUrl")]
        [Newtonsoft.Json.JsonProperty("bgImageUrl")]
        public string EventBgImage { get; set; }

        [DeserializeAs(Name = "words")]
        public List<SpecialWord> Words { get; set; }
    }
}
