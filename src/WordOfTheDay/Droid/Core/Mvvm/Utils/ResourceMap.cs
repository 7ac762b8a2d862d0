/*
 * Maps each public field name of Resource.Id to its integer id. The map is built by reflection the
 * first time the class is used.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using WOTD.Shared.Mvvm.Utils.Abstractions;

namespace WordOfTheDay.Droid.Core.Mvvm.Utils
{
    public static class ResourceMap
    {
        public static readonly Dictionary<string, int> Values = typeof(Resource.Id)
            .GetFields()
            .ToDictionary(x => x.Name, x => (int)x.GetValue(null));
    }
}
