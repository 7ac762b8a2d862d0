/*
 * Converts any object into a string-keyed dictionary by serializing it to JSON and back with
 * Newtonsoft.Json.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

#nullable enable

namespace WOTD.Shared;

public static class DataUtility
{
    public static IDictionary<string, T> ToDictionary<T>(this object obj)
    {
        return JsonConvert.DeserializeObject<IDictionary<string, T>>(JsonConvert.SerializeObject(obj));
    }
}
