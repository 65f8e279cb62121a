/*
 * Looks up a dictionary key and returns the given fallback instead of throwing when the key is
 * absent.
 */
using System.Collections.Generic;

namespace EvneZo
{
    public static class ExtensionsForIDictionary
    {
        internal static TValue GetOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue @default) {
            TValue r;
            return dictionary.TryGetValue(key, out r) ? r : @default;
        }
    }
}
