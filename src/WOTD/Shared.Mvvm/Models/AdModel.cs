using WOTD.Shared.Mvvm.Models.Enums;

namespace WOTD.Shared.Mvvm.Models
{
    /// <summary>
    /// One advert of the /api/v2/adverts list; an empty NetworkAdvertId means the network advert is not shown.
    /// </summary>
    public class AdModel
    {
        public AdvertType Type { get; set; }
        public float Weight { get; set; }
        public string NetworkAdvertId { get; set; }
        public string ButtonImageUrl { get; set; }
        public string ButtonImageDarkUrl { get; set; }
        public string DestinationUrl { get; set; }
        public string FullscreenImageUrl { get; set; }
    }
}
