/*
 * Keeps one JSON-serialized value per CLR type as a database row. Set writes it and saves at once,
 * and Get reads and deserializes it.
 */
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.Utils;
using Tallarel.HelpDesk.Domain.Interface.Utils;
using Tallarel.HelpDesk.Domain.Model.Utils;
using Newtonsoft.Json;

namespace Tallarel.HelpDesk.App.Service.Utils {
    internal class DBCacheService : ICacheService {
        private readonly ICacheContext _cacheContext;
        private readonly IUnitOfWork _unitOfWork;

        public DBCacheService(ICacheContext cacheContext, IUnitOfWork unitOfWork) {
            _cacheContext = cacheContext;
            _unitOfWork = unitOfWork;
        }

        #region ICacheService Support

        public T Get<T>() {
            // The key is the type's short Name without its namespace, so two types with the same
            // short name share one row.
            var key = typeof(T).Name;
            var storedValue = Get(key);
            // A missing row or an empty value returns default(T): null for reference types, 0 for
            // int.
            return string.IsNullOrEmpty(storedValue) ? default(T) : JsonConvert.DeserializeObject<T>(storedValue);
        }

        public void Set<T>(T value) {
            var key = typeof(T).Name;
            var json = JsonConvert.SerializeObject(value);
            // SingleOrDefault throws if more than one row has the key. Otherwise the existing row
            // is updated in place or a new row is added.
            var cacheEntry = _cacheContext.CacheEntries.SingleOrDefault(c => c.Id == key);
            if (cacheEntry != null) {
                cacheEntry.Value = json;
            } else {
                var newCacheEntry = new CacheEntry {
                    Id = key,
                    Value = json
                };
                _cacheContext.CacheEntries.Add(newCacheEntry);
            }
            // Every Set saves through the unit of work straight away, so any other changes pending
            // in that unit of work are committed along with it.
            _unitOfWork.SaveChanges();
        }

        private string Get(string key) {
            return _cacheContext.CacheEntries.SingleOrDefault(c => c.Id == key)?.Value;
        }

        #endregion
    }
}
