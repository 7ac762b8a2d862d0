using System.Collections.Generic;
using WOTD.Shared.Mvvm.Models.Enums;
using WOTD.Shared.Mvvm.Services.Advertisments.Abstractions.Interfaces;

namespace WOTD.Shared.Mvvm.Services.Advertisments
{
    /// <summary>
    /// The advert source of each network, filled by the platform setup.
    /// </summary>
    public class AdvertSourceProvider : Dictionary<AdvertType, IAdvertSource>, IAdvertSourceProvider
    {
    }
}
