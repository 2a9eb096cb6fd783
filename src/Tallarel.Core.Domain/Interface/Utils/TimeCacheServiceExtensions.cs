using System;
using System.Threading;
using System.Threading.Tasks;

namespace Tallarel.Core.Domain.Interface.Utils {
    public static class TimeCacheServiceExtensions {
        /// <summary>
        /// Expiry used when the caller gives none.
        /// </summary>
        public const int DefaultExpirationTimeInMinutes = 5;

        public static Task<T> GetOrGenerate<T>(
            this ITimeCacheService cache,
            string key,
            Func<Task<T>> factory,
            params string[] removeGroupKey
        ) => GetOrGenerate(cache, key, TimeSpan.FromMinutes(DefaultExpirationTimeInMinutes), factory, removeGroupKey);

        public static async Task<T> GetOrGenerate<T>(
            this ITimeCacheService cache,
            string key,
            TimeSpan expirationTime,
            Func<Task<T>> factory,
            params string[] removeGroupKey
        ) {
            // An empty or null key skips the cache and always runs the factory.
            if (string.IsNullOrEmpty(key)) {
                return await factory();
            }
            SemaphoreSlim semaphore;
            T result;
            // semaphrore algorithm to provide atomic generation operations 
            // use dog-pile-effect prevention
            // get value from cache or generate value by factory 
            if (!cache.TryGet(key, out result, out semaphore)) {           
                // Another caller is generating this value, so wait for it and retry the lookup
                // until the value is found or no generator remains.
                while (semaphore != null) {
                    // some other thread using us
                    await semaphore.WaitAsync();
                    semaphore.Dispose();
                    // OK, this is the value, that other thread generates
                    if (cache.TryGet(key, out result, out semaphore)) {
                        return result;
                    }
                }
                // OK, we are the only thread that cares for this cache value
                try {
                    // Only one caller per key reaches this point, so the factory runs once and
                    // concurrent callers do not pile onto it.
                    result = await factory();
                    cache.Set(key, result, expirationTime, removeGroupKey);
                } catch (Exception) {
                    // On failure the entry is removed so waiting callers do not stay blocked, and
                    // the exception is rethrown.
                    cache.Remove(key);
                    throw;
                }    
            }
            return result;
        }
    }
}
