using System.Threading.Tasks;

namespace WordOfTheDay.Droid
{
    /// <summary>
    /// Holds the server configuration (GET /api/v2/config); registered in Setup.
    /// </summary>
    public interface IConfigurationService
    {
        Wotd.Shared.AppConfig AppConfig { get; set; }

        Task UpdateConfigAsync();
    }
}
