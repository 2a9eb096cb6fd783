// Stand-in for Microsoft.Owin's IReadableStringCollection and RequestCookieCollection (the
// package is not served here): the parsed query string and Cookie header of a request.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Owin
{
    public interface IReadableStringCollection : IEnumerable<KeyValuePair<string, string[]>>
    {
        /// <summary>The values joined with ","; null when the key is absent.</summary>
        string this[string key] { get; }

        IList<string> GetValues(string key);
    }

    public class ReadableStringCollection : IReadableStringCollection
    {
        private readonly IDictionary<string, string[]> _store;

        public ReadableStringCollection(IDictionary<string, string[]> store)
        {
            _store = store;
        }

        public string this[string key] => _store.TryGetValue(key, out var values) ? string.Join(",", values) : null;

        public IList<string> GetValues(string key) => _store.TryGetValue(key, out var values) ? values : null;

        public IEnumerator<KeyValuePair<string, string[]>> GetEnumerator() => _store.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        internal static ReadableStringCollection ParseQuery(string query)
        {
            var pairs = (query ?? string.Empty).Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(part => part.Split(new[] { '=' }, 2))
                .Select(kv => new { Key = Unescape(kv[0]), Value = kv.Length > 1 ? Unescape(kv[1]) : string.Empty });
            return new ReadableStringCollection(pairs.GroupBy(p => p.Key, StringComparer.OrdinalIgnoreCase)
                .ToDictionary(g => g.Key, g => g.Select(p => p.Value).ToArray(), StringComparer.OrdinalIgnoreCase));
        }

        private static string Unescape(string value) => Uri.UnescapeDataString(value.Replace('+', ' '));
    }

    public class RequestCookieCollection : IEnumerable<KeyValuePair<string, string>>
    {
        private readonly Dictionary<string, string> _cookies = new Dictionary<string, string>(StringComparer.Ordinal);

        public RequestCookieCollection(IEnumerable<string> cookieHeaders)
        {
            foreach (var pair in (cookieHeaders ?? Enumerable.Empty<string>()).SelectMany(h => h.Split(';')))
            {
                var kv = pair.Split(new[] { '=' }, 2);
                var name = kv[0].Trim();
                // The first cookie of a name wins, as the browser sends the most specific first.
                if (name.Length > 0 && !_cookies.ContainsKey(name))
                {
                    _cookies[name] = kv.Length > 1 ? Uri.UnescapeDataString(kv[1].Trim()) : string.Empty;
                }
            }
        }

        /// <summary>The cookie's value, or null when the request has no such cookie.</summary>
        public string this[string key] => _cookies.TryGetValue(key, out var value) ? value : null;

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator() => _cookies.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
