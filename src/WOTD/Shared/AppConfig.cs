/*
 * Settings for polls, the hint count, the interstitial cooldown and cap, plus an AppPromo with an
 * enable flag, a direct link and two image links.
 */
namespace Wotd.Shared
{
    public class AppConfig
    {
        public bool PollEnabled { get; set; }
        public int NumberOfHints { get; set; }
        public int InterstitialCooldown { get; set; }
        public int MaxInterstitials { get; set; }
        public AppPromo AppPromo { get; set; }
    }

    public class AppPromo
    {
        public bool IsEnabled { get; set; }
        public string DirectLink { get; set; }
        public string ImageLinkx2 { get; set; }
        public string ImageLinkx3 { get; set; }
    }
}
