/*
 * Splits a sequence lazily into consecutive groups of at most chunkSize items, so 12 items with a
 * size of 5 give groups of 5, 5 and 2.
 */
using System;
using System.Collections.Generic;

namespace RalneVex.Extensions
{
    internal static class EnumerableExtensions
    {
        /// <summary>
        ///     Make a chuncked version op the IEnumerable
        /// </summary>
        public static IEnumerable<IEnumerable<T>> Chunk<T>(this IEnumerable<T> source, int chunkSize)
        {
            if (source == null) throw new ArgumentNullException("source");
            if (chunkSize <= 0) throw new ArgumentException("chunkSize");

            using (var enumerator = source.GetEnumerator())
            while (enumerator.MoveNext())
                yield return Chunk(enumerator, chunkSize);
        }

        /// <summary>
        /// Starts from the item the caller's MoveNext already reached. A group must be read fully
        /// before the next one is requested, because both share one enumerator.
        /// </summary>
        private static IEnumerable<T> Chunk<T>(IEnumerator<T> enumerator, int chunkSize)
        {
            var count = 0;
            do
            {
                yield return enumerator.Current;
                count++;
            }
            while (count < chunkSize && enumerator.MoveNext());
        }
    }
}
