using System.Collections.Generic;
using WOTD.Shared.Mvvm.Models;
using WOTD.Shared.Mvvm.Models.Enums;

namespace WOTD.Shared.Mvvm.Services.Abstractions.Interfaces
{
    public interface IAdvertRepository
    {
        bool PreventAd { get; }

        /// <summary>
        /// A weighted pick among the loaded adverts of these types; null when none may be shown.
        /// </summary>
        AdModel FindAdvert(List<AdvertType> advertType);
    }
}
