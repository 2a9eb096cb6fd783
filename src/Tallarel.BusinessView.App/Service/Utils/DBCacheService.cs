/*
 * Keeps one cached value per type in the CacheEntries set, keyed by the type's short name and
 * stored as Newtonsoft JSON. Get reads and deserializes the entry, returning default(T) when it is
 * missing or empty. Set updates an existing entry in place or adds a new one; neither method saves
 * the context.
 */
using Tallarel.BusinessView.Domain.Interface.Utils;
using Tallarel.BusinessView.Domain.Model.Utils;
using Tallarel.Core.Domain.Interface.Utils;
using System.Linq;
using Newtonsoft.Json;

namespace Tallarel.BusinessView.App.Service.Utils
{
    public class DBCacheService : ICacheService
    {
        private readonly ICacheContext _cacheContext;

        public DBCacheService(ICacheContext cacheContext)
        {
            _cacheContext = cacheContext;
        }

        public T Get<T>()
        {
            // Type.Name omits namespace and generic arguments, so List<int> and List<string> both
            // map to the key List`1 and share one entry.
            var key = typeof(T).Name;
            var value = Get(key);

            // A missing entry or an empty stored value both give default(T): null for reference
            // types, zero or false for value types.
            if (!string.IsNullOrEmpty(value))
            {
                return JsonConvert.DeserializeObject<T>(value);
            }

            return default(T);
        }

        public void Set<T>(T value)
        {
            var key = typeof(T).Name;
            var valueAsString = JsonConvert.SerializeObject(value);

            // Updating the tracked entry in place keeps one row per key; SingleOrDefault throws if
            // the key already appears more than once.
            var alreadyAdded = _cacheContext.CacheEntries.SingleOrDefault(c => c.Id == key);

            if (alreadyAdded != null)
            {
                alreadyAdded.Value = valueAsString;
                return;
            }

            var cacheEntry = new CacheEntry
            {
                Id = key,
                Value = valueAsString
            };

            _cacheContext.CacheEntries.Add(cacheEntry);
        }

        /// <summary>
        /// The null-conditional returns null rather than throwing when no entry has this key.
        /// </summary>
        private string Get(string key)
        {
            return _cacheContext.CacheEntries.SingleOrDefault(c => c.Id == key)?.Value;
        }
    }
}
