/*
 * Adapts the static AdvertRepository to IAdvertRepository. Each member passes straight through to
 * AdvertRepository.SharedRepository, which is read again on every access, so both sides share one
 * ad state.
 */
using System.Collections.Generic;
using Wotd.Shared;
using WOTD.Shared.Mvvm.Models;
using WOTD.Shared.Mvvm.Models.Enums;
using WOTD.Shared.Mvvm.Services.Abstractions.Interfaces;

namespace WordOfTheDay.Droid.Core.Mvvm.Temp
{
    public class TempAdvertRepository : IAdvertRepository
    {
        public bool PreventAd => AdvertRepository.SharedRepository.PreventAd;
        
        public AdModel FindAdvert(List<AdvertType> advertType)
        {
            return AdvertRepository.SharedRepository.FindAdvert(advertType);
        }
    }
}
