using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.Extensions.Primitives;

namespace Tallarel.nVisionDotNet.Common.Api.ModelBinders.ValueProviders;

/// <summary>
/// A value provider that extracts values from a provided dictionary and optimizes key lookups using a cache.
/// </summary>
internal class DictionaryNestedValueProvider : IValueProvider {
    private readonly Dictionary<string, StringValues> _dictionary = new();
    private readonly IValueProvider _inner;
    private readonly HashSet<string> _keyCache = [];

    public DictionaryNestedValueProvider(
        IValueProvider inner,
        Dictionary<string, StringValues> dictionary) {
        _inner = inner;

        // Keys are stored lowercased, and every lookup lowercases too, so matching ignores case.
        foreach (var item in dictionary)
            _dictionary.Add(item.Key.ToLowerInvariant(), item.Value);

        // Every dotted prefix is cached so that ContainsPrefix answers for parent objects. For
        // example, "filter.items[0].name" caches "filter", "filter.items" and "filter.items.name",
        // as well as the indexed paths "filter.items[0]" and "filter.items[0].name".
        foreach (var key in _dictionary.Keys) {
            var segments = key.Split('.');
            var currentPath = string.Empty;
            var indexedPath = string.Empty;

            foreach (var segment in segments) {
                // Keep the indexed path so that list element prefixes are found
                indexedPath = string.IsNullOrEmpty(indexedPath) ? segment : $"{indexedPath}.{segment}";
                _keyCache.Add(indexedPath);
                // Append the segment to the path
                currentPath = string.IsNullOrEmpty(currentPath) ? segment : $"{currentPath}.{segment}";

                // Remove array indexing if present
                currentPath = ArrayIndexRegex.Replace(currentPath, "");

                // Add the path for the current level to the cache
                _keyCache.Add(currentPath);
            }
        }
    }


    /// <summary>
    /// Falls back to the original providers for prefixes that are not in the query dictionary.
    /// </summary>
    public bool ContainsPrefix(string prefix) =>
        _keyCache.Contains(prefix.ToLowerInvariant()) || _inner.ContainsPrefix(prefix);

    public ValueProviderResult GetValue(string key) {
        // Invariant culture means that "1.5" parses with '.' as the decimal separator whatever the
        // request culture.
        if (_dictionary.TryGetValue(key.ToLowerInvariant(), out var values))
            return new ValueProviderResult(values, CultureInfo.InvariantCulture);

        return _inner.GetValue(key);
    }

    private static readonly Regex ArrayIndexRegex = new(@"\[(\d+)\]$", RegexOptions.Compiled);
}
