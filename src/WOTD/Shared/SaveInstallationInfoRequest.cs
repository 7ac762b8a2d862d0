/*
 * Installation record holding a keychain id, device id, two tokens, app version, device type and
 * OS, all as strings.
 */
namespace Wotd.Shared;

public class SaveInstallationInfoRequest
{
    public string KeychainId { get; set; }
    public string DeviceId { get; set; }
    public string DeviceToken { get; set; }
    public string FibToken { get; set; }
    public string AppVersion { get; set; }
    public string DeviceType { get; set; }
    public string OperatingSystem { get; set; }
}
