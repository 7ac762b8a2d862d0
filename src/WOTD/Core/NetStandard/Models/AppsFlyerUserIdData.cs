/*
 * Request body of the AppsFlyer id POST, serialized by Api.SetAppsFlyerUserId.
 */
namespace WOTD.Core.NetStandard.Models
{
    public class AppsFlyerUserIdData
    {
        public string AppsFlyerId { get; set; }
    }
}
