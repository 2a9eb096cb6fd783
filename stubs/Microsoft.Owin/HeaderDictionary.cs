// Stand-in for Microsoft.Owin's IHeaderDictionary and HeaderDictionary (the package is not served
// here): a view over the OWIN header dictionary that reads a header as one comma-joined string.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Owin
{
    /// <summary>
    /// Declares only the indexer, GetValues and AppendValues; Microsoft.Owin's IHeaderDictionary
    /// also has members such as Get, Set, SetValues and the comma-separated variants.
    /// </summary>
    public interface IHeaderDictionary : IDictionary<string, string[]>
    {
        /// <summary>The values joined with ","; null when the header is absent. Setting null or
        /// "" removes the header.</summary>
        new string this[string key] { get; set; }

        IList<string> GetValues(string key);

        void AppendValues(string key, params string[] values);
    }

    public class HeaderDictionary : IHeaderDictionary
    {
        private readonly IDictionary<string, string[]> _store;

        /// <summary>
        /// A null store is kept here and fails only on first use, unlike Microsoft.Owin, which
        /// throws ArgumentNullException in the constructor.
        /// </summary>
        public HeaderDictionary(IDictionary<string, string[]> store)
        {
            _store = store;
        }

        public string this[string key]
        {
            get => _store.TryGetValue(key, out var values) && values != null ? string.Join(",", values) : null;
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    _store.Remove(key);
                }
                else
                {
                    _store[key] = new[] { value };
                }
            }
        }

        string[] IDictionary<string, string[]>.this[string key]
        {
            get => _store[key];
            set => _store[key] = value;
        }

        public IList<string> GetValues(string key) => _store.TryGetValue(key, out var values) ? values : null;

        public void AppendValues(string key, params string[] values)
        {
            _store[key] = _store.TryGetValue(key, out var existing) && existing != null ? existing.Concat(values).ToArray() : values;
        }

        public ICollection<string> Keys => _store.Keys;

        public ICollection<string[]> Values => _store.Values;

        public int Count => _store.Count;

        public bool IsReadOnly => _store.IsReadOnly;

        public void Add(string key, string[] value) => _store.Add(key, value);

        public void Add(KeyValuePair<string, string[]> item) => _store.Add(item);

        public void Clear() => _store.Clear();

        public bool Contains(KeyValuePair<string, string[]> item) => _store.Contains(item);

        public bool ContainsKey(string key) => _store.ContainsKey(key);

        public void CopyTo(KeyValuePair<string, string[]>[] array, int arrayIndex) => _store.CopyTo(array, arrayIndex);

        public IEnumerator<KeyValuePair<string, string[]>> GetEnumerator() => _store.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public bool Remove(string key) => _store.Remove(key);

        public bool Remove(KeyValuePair<string, string[]> item) => _store.Remove(item);

        public bool TryGetValue(string key, out string[] value) => _store.TryGetValue(key, out value);
    }
}
