/*
 * Fetches the app configuration from WebAPIService, keeps it in AppConfig and copies its
 * interstitial cooldown and maximum into Settings.
 */
using System;
using System.Threading.Tasks;
using Wotd.Shared;

namespace WordOfTheDay.Droid
{
    public class ConfigurationService : IConfigurationService
    {
        public AppConfig AppConfig { get; set; }
        public ConfigurationService() { }

        public async Task UpdateConfigAsync()
        {
            AppConfig = await WebAPIService.Instance.GetAppConfigAsync();
            // A null result leaves Settings unchanged, though AppConfig itself becomes null.
            if (AppConfig != null)
            {
                Settings.InterstitialCooldown = AppConfig.InterstitialCooldown;
                Settings.MaxInterstitials = AppConfig.MaxInterstitials;
            }
        }
    }
}
