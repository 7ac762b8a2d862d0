/*
 * Wraps the advert list deserialized from the advert API response.
 */
using System.Collections.Generic;
using WOTD.Shared.Mvvm.Models;

namespace Wotd.Shared;

public class AdContainer
{
    public List<AdModel> Ads { get; set; }
}
