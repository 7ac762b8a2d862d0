/*
 * Promotion data read from JSON; RestSharp's DeserializeAs maps the camelCase keys name,
 * description, imageUrl and linkUrl onto these properties.
 */
using RestSharp.Deserializers;

namespace Wotd.Shared
{
    public class Promotion
    {
        [DeserializeAs(Name = "name")]
        public string Name { get; set; }

        [DeserializeAs(Name = "description")]
        public string Description { get; set; }

        [DeserializeAs(Name = "imageUrl")]
        public string ImageUrl { get; set; }

        [DeserializeAs(Name = "linkUrl")]
        public string LinkUrl { get; set; }
    }
}
