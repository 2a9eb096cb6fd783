using System;
using System.Collections.Concurrent;
using Tallarel.Core.Domain.Interface.Utils;

namespace Tallarel.Core.App.Service.Utils
{
    /// <summary>
    /// Keeps one value per type in memory, for a module that keeps no copy in its database.
    /// </summary>
    public class MemoryCacheService : ICacheService
    {
        private readonly ConcurrentDictionary<Type, object> _values = new ConcurrentDictionary<Type, object>();

        public T Get<T>()
        {
            return _values.TryGetValue(typeof(T), out var value) ? (T)value : default;
        }

        public void Set<T>(T value)
        {
            _values[typeof(T)] = value;
        }
    }
}
