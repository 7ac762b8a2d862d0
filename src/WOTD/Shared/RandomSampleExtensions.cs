/*
 * Picks a random sample of up to count items from a sequence, with or without repeats, optionally
 * from a fixed seed. The public overloads check source right away, then hand off to a lazy
 * iterator that copies the source into a list and draws indexes from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Media;
using Wotd.Shared.Droid.Data.Repositories;
using WOTD.Shared.Mvvm.Models.Enums;
using WOTD.Shared.Mvvm.Services.Data.Api;
using SQLite;

namespace Wotd.Shared
{
    public static class RandomSampleExtensions
    {
        public static IEnumerable<T> Random<T>(this IEnumerable<T> source, int count, bool allowDuplicates)
        {
            if (source == null)
                throw new ArgumentNullException("source");
            // Seed -1 tells the iterator to use an unseeded Random; any negative seed passed to
            // the other overload does the same.
            return RandomSampleIterator<T>(source, count, -1, allowDuplicates);
        }

        public static IEnumerable<T> Random<T>(this IEnumerable<T> source, int count, int seed, bool allowDuplicates)
        {
            if (source == null)
                throw new ArgumentNullException("source");
            return RandomSampleIterator<T>(source, count, seed, allowDuplicates);
        }

        private static IEnumerable<T> RandomSampleIterator<T>(IEnumerable<T> source, int count, int seed, bool allowDuplicates)
        {
            var buffer = new List<T>(source);

            Random random;
            if (seed < 0)
            {
                random = new Random();
            }
            else
            {
                random = new Random(seed);
            }

            // Clamping applies even with duplicates allowed, e.g. 5 items and count 8 yield 5
            // picks. Without duplicates each pick is removed, so indexes are drawn from 5, then 4,
            // then 3 items.
            count = Math.Min(count, buffer.Count);
            if (count > 0)
            {
                for (int i = 1; i <= count; i++)
                {
                    var randomIndex = random.Next(buffer.Count);
                    yield return buffer[randomIndex];
                    if (!allowDuplicates)
                        buffer.RemoveAt(randomIndex);
                }
            }
        }
    }

}
