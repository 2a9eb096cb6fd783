using System.Collections.Concurrent;
using System.Security.Cryptography;
using System.Text;
using Tallarel.nVisionDotNet.Common.Infrastructure.Authorization.Models;
using Microsoft.Extensions.Caching.Memory;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.Authorization.Services;

/// <summary>
/// Results, including invalid ones, are cached for 5000 ms, so a session change or revocation can
/// take up to five seconds to show unless Clear is called.
/// </summary>
public class UserSessionCacheService : IUserSessionCacheService
{
    private readonly IMemoryCache _cache;

    /// <summary>
    /// Milliseconds; used as absolute expiry, so an entry is never extended by reads.
    /// </summary>
    private const int _cacheDuration = 5000;

    // to concurrently read data from different tokens and just lock whenever trying to fetch the user that isn't cached yet
    private readonly ConcurrentDictionary<string, SemaphoreSlim> _locks = new();

    public UserSessionCacheService(IMemoryCache cache)
    {
        _cache = cache;
    }

    public async ValueTask<UserSessionResult> GetOrCreate(string token, Func<string, Task<UserSessionResult>> factory)
    {
        // Empty or null tokens are rejected before hashing, so they never share one cache key.
        if (string.IsNullOrEmpty(token))
            throw new ArgumentException("Token must not be null or empty.", nameof(token));

        var cacheKey = BuildCacheKey(token);

        // try quick get from cache
        if (_cache.TryGetValue(cacheKey, out UserSessionResult fastFound)) return fastFound;

        // other tokens can still read from cache while this one is being fetched
        var semaphore = _locks.GetOrAdd(cacheKey, _ => new SemaphoreSlim(1, 1));

        // Only one caller per token runs the factory; callers with other tokens use other
        // semaphores and are not blocked.
        await semaphore.WaitAsync();
        try
        {
            // double-check: first request fetched and cached the result, return it now
            if (_cache.TryGetValue(cacheKey, out UserSessionResult found)) return found;

            // only this token fetches the user from DB
            //
            // when 100 requests come at the same time with the same token,
            // only 1 fetches the user from DB
            // other 99 wait for it
            // then the other 99 just grab the cached result
            var result = await factory(token);
            // Failed results are cached too, so a bad token hits the factory at most once per five
            // seconds.
            _cache.Set(cacheKey, result, new MemoryCacheEntryOptions
            {
                AbsoluteExpirationRelativeToNow = TimeSpan.FromMilliseconds(_cacheDuration)
            });

            return result;
        }
        finally
        {
            // Release comes before the count check so a count of 1 means no holder remains.
            semaphore.Release();

            // cleanup: remove the lock if no one else is holding it
            if (semaphore.CurrentCount == 1)
                _locks.TryRemove(cacheKey, out _);
        }
    }

    /// <summary>
    /// Removes only the cached result; an in-flight factory call for the same token can still store
    /// a fresh entry afterwards.
    /// </summary>
    public void Clear(string token)
    {
        // Null or empty tokens are ignored here, unlike GetOrCreate which throws.
        if (string.IsNullOrEmpty(token)) return;

        _cache.Remove(BuildCacheKey(token));
    }

    // Do not store raw session token (User.Authentication.NvisionSession) in memory cache
    // as cache key. Token is sensitive credential and would be exposed through in-memory cache key structures.
    // We use SHA256 hash so the raw token never appears in cache-key storage.
    private static string BuildCacheKey(string token)
    {
        // SHA-256 gives 32 bytes, so the key is the prefix plus 64 uppercase hex characters.
        var hash = SHA256.HashData(Encoding.UTF8.GetBytes(token));
        var hashHex = Convert.ToHexString(hash);
        return $"auth:session:{hashHex}";
    }
}
