using System;
using System.Collections.Generic;
using System.Linq;

namespace Wotd.Shared
{
    public static class IEnumerableExtensions
    {
        /// <summary>
        /// Enumerates sequence twice; it must yield the same items each time. Empty input returns
        /// default(T).
        /// </summary>
        public static T RandomElementByWeight<T>(this IEnumerable<T> sequence, Func<T, float> weightSelector)
        {
            double totalWeight = sequence.Sum(weightSelector);
            // The weight we are after... 
            double itemWeightIndex = (new Random()).NextDouble() * totalWeight;
            double currentWeightIndex = 0;

            // With weights 1 and 3 the total is 4; a draw of 2.5 passes 1, then reaches 4, picking
            // the second.
            foreach (var weightedItem in sequence.Select(item => new { Value = item, Weight = weightSelector(item) }))
            {
                currentWeightIndex += weightedItem.Weight;

                // If we've hit or passed the weight we are after for this item then it's the one we want.... 
                if (currentWeightIndex >= itemWeightIndex)
                    return weightedItem.Value;
            }

            return default(T);
        }
    }
}
