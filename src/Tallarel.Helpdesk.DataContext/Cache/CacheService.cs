using System.Linq;
using System.Runtime.CompilerServices;
using Tallarel.Helpdesk.DomainCore;
using Tallarel.Helpdesk.UnitOfWork;
using Newtonsoft.Json;

namespace Tallarel.Helpdesk.DataContext.Cache
{
    class CacheService : ICacheService
    {
        private readonly ICacheContext _cacheContext;
        private readonly IUnitOfWork _unitOfWork;
       
        public CacheService(ICacheContext cacheContext, IUnitOfWork unitOfWork)
        {
            _cacheContext = cacheContext;
            _unitOfWork = unitOfWork;
        }

        /// <summary>
        /// Throws if no entry exists for T's key, because the null from Get is passed
        /// straight to the JSON deserializer.
        /// </summary>
        public T Get<T>()
        {
            // The key is the simple type name for non-generic types; closed generic types also carry
            // their namespace and type arguments, so List<A> and List<B> get distinct keys.
            var key = KeyFor<T>();
            var value = Get(key);
            return JsonConvert.DeserializeObject<T>(value);
        }

        public string Get(string key)
        {
            // Id is the key, so SingleOrDefault returns at most one row; a missing key gives null.
            var entry = _cacheContext.CacheEntries.SingleOrDefault(c => c.Id == key);
            if (entry == null)
                return null;

            return entry.Value;
        }

        /// <summary>
        /// Upserts the JSON under T's key and saves at once, so any other pending changes in
        /// the same unit of work are saved too.
        /// </summary>
        public void Set<T>(T value)
        {
            var key = KeyFor<T>();
            var serialized = JsonConvert.SerializeObject(value);

            var entry = _cacheContext.CacheEntries.SingleOrDefault(c => c.Id == key);
            if (entry != null)
            {
                entry.Value = serialized;
            }
            else
            {
                _cacheContext.CacheEntries.Add(new CacheEntry
                {
                    Id = key,
                    Value = serialized,
                });
            }

            _unitOfWork.SaveChanges();
        }

        private static string KeyFor<T>()
        {
            var type = typeof(T);
            return type.IsGenericType ? type.ToString() : type.Name;
        }
    }
}
