/*
 * Keeps objects in memory in per-type buckets, each a dictionary keyed by ActivityUnitKey, so
 * objects of different types can share one key. Add files a value under its runtime type, mapping
 * Entity Framework dynamic proxy types back to their entity type. TryGetValue, GetEntities and
 * RemoveEntities then look up the bucket for exactly typeof(T), so a bucket stored under a derived
 * type is not found through its base type.
 */
namespace Tallarel.BusinessView.DomainModel
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using nVision.Web.DomainCore.Attributes;
    using Tallarel.Core.Domain;

    public class ProcessingCache : IProcessingCache
    {
        private readonly Dictionary<Type, Dictionary<ActivityUnitKey, object>> _cache;

        public ProcessingCache()
        {
            _cache = new Dictionary<Type, Dictionary<ActivityUnitKey, object>>();
        }

        public void Add(ActivityUnitKey key, object value)
        {
            var type = value.GetType();
            // Without this mapping, proxied entities would land in a bucket keyed by the generated
            // proxy type, and lookups by the entity type would miss them.
            if (type.BaseType != null && type.Namespace == "System.Data.Entity.DynamicProxies")
            {
                type = ProxyTypeResolver.GetUnderlyingType(type);
            }

            // A repeated key within the same type bucket throws NotSupportedException instead of
            // overwriting the stored value. The same key under a different type is accepted.
            if (_cache.ContainsKey(type) && _cache[type].ContainsKey(key))
            {
                throw new NotSupportedException("Item with that same key is already in cache!");
            }

            if (_cache.TryGetValue(type, out var values))
            {
                values.Add(key, value);
            }
            else
            {
                _cache.Add(type, new Dictionary<ActivityUnitKey, object>
                {
                    { key, value }
                });
            }
        }

        public bool TryGetValue<T>(ActivityUnitKey key, out T value)
        {
            var type = typeof(T);
            if (_cache.TryGetValue(type, out var values) && values.TryGetValue(key, out var val))
            {
                // The bucket for typeof(T) only holds objects whose runtime or underlying type is
                // T, so this cast holds.
                value = (T)val;
                return true;
            }

            value = default(T);
            return false;
        }

        public List<T> GetEntities<T>()
        {
            var type = typeof(T);
            if (_cache.TryGetValue(type, out var values))
            {
                // Returns a new list, so changing it does not change the cache. A type that was
                // never added yields an empty list.
                return values.Values.Select(x => (T)x).ToList();
            }

            return new List<T>();
        }

        public void RemoveEntities<T>(IEnumerable<ActivityUnitKey> keys)
        {
            var type = typeof(T);
            // Removing from a type that has no bucket does nothing, and keys that are not present
            // are skipped. Emptied buckets stay in the cache.
            if (!_cache.TryGetValue(type, out var values))
            {
                return;
            }

            foreach (var key in keys)
            {
                values.Remove(key);
            }
        }
    }
}
