/*
 * Keyed cache with expiry and removal groups. TryGet also hands out a SemaphoreSlim, and entries
 * can be removed singly, by group, or all at once.
 */
using System;
using System.Threading;

namespace Tallarel.Core.Domain.Interface.Utils;

public interface ITimeCacheService
{
    bool TryGet<T>(string key, out T v, out SemaphoreSlim semaphore);

    void Set<T>(string key, T value, TimeSpan expirationTime, params string[] removeGroupKey);

    void Remove(string key);

    void RemoveGroup(params string[] removeGroupKey);

    void Clear();
}
