using System;

namespace WOTD.Core.Infra.Exceptions
{
    /// <summary>
    /// AppsFlyer has no attribution id yet, so there is nothing to send.
    /// </summary>
    public class AppsFlyerAttributionIdNotFoundException : Exception
    {
    }

    /// <summary>
    /// The network gave no card for today.
    /// </summary>
    public class MainDataRequestFailedException : Exception
    {
    }
}
