/*
 * Caches objects by ActivityUnitKey; reads them by key or by type, and removes them by type and
 * keys.
 */
using System.Collections.Generic;

namespace Tallarel.BusinessView.DomainModel
{
    public interface IProcessingCache
    {
        void Add(ActivityUnitKey key, object value);
        bool TryGetValue<T>(ActivityUnitKey key, out T value);
        List<T> GetEntities<T>();
        void RemoveEntities<T>(IEnumerable<ActivityUnitKey> keys);
    }
}
