/*
 * In-memory cache of values by string key, with per-entry expiry, group invalidation and a fill
 * protocol that lets one caller compute a missing value while others wait. TryGet either returns a
 * valid value, hands the caller the entry's lock, or returns a semaphore that Set releases once
 * the value is stored. Values are held only weakly, so the garbage collector can drop them. A
 * background pass removes expired and group-invalidated entries and forgets group clear times. It
 * is scheduled after the first Set and then every five minutes while entries remain.
 */
using Tallarel.Core.Domain.Interface.Utils;
using Tallarel.Core.Domain;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Tallarel.Core.App.Service.Utils
{
    public class MemoryTimeCacheService : ITimeCacheService, IDisposable
    {
        private readonly IDictionary<string, CacheEntry> _cache = new ConcurrentDictionary<string, CacheEntry>();
        /// <summary>
        /// Last clear time per group, in UTC; emptied after every scan pass.
        /// </summary>
        private readonly IDictionary<string, DateTime> _groupsClear = new ConcurrentDictionary<string, DateTime>();

        /// <summary>
        /// True while a scan is scheduled or running, so a Set does not start a second scan while
        /// one is pending.
        /// </summary>
        private bool _scanningInProgress;
        private readonly object _scanningLock = new object();

        private readonly CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();

        /// <summary>
        /// Returns true with the value when the entry is valid. False with a null semaphore means
        /// this caller has locked the entry, and waiters are released only by its Set. False with a
        /// semaphore means another caller holds the lock, and the semaphore is released when Set
        /// stores the value.
        /// </summary>
        public bool TryGet<T>(string key, out T v, out SemaphoreSlim semaphore)
        {
            v = default(T);

            CacheEntry cacheEntry;
            if (_cache.TryGetValue(key, out cacheEntry))
            {
                if(cacheEntry.InProgress)
                {
                    semaphore = cacheEntry.AddSemaphore();
                    return false;
                }

                bool isValid = true;

                if (!cacheEntry.HasValue || cacheEntry.InProgress || cacheEntry.IsExpired(DateTime.UtcNow))
                {
                    isValid = false;
                }
                else if (cacheEntry.Groups != null)
                {
                    foreach (string groupKey in cacheEntry.Groups)
                    {
                        DateTime clearDateTime;
                        // Example: an entry cached at t=10s whose group was cleared at t=15s fails
                        // IsValid and is treated as missing, while one cached at t=20s stays
                        // valid.
                        if (_groupsClear.TryGetValue(groupKey, out clearDateTime) && !cacheEntry.IsValid(clearDateTime))
                        {
                            isValid = false;
                            break;
                        }
                    }
                }

                if (isValid)
                {
                    semaphore = null;
                    v = (T)cacheEntry.Object;
                    return true;
                }

                // Lock succeeds for only one thread, which gets no semaphore; every other thread
                // gets one to wait on.
                semaphore = cacheEntry.Lock() ? null : cacheEntry.AddSemaphore();
                return false;
            }

            // The placeholder has no value and is locked, so IsExpired reports false and scans
            // keep it until Set fills it.
            var newCacheEntry = new CacheEntry(DateTime.UtcNow, TimeSpan.Zero);
            newCacheEntry.Lock();
            _cache[key] = newCacheEntry;

            // Reading back shows whether another thread stored its own placeholder between the
            // write and this read; if so, this caller waits on that entry.
            if(_cache.TryGetValue(key, out cacheEntry))
            {
                semaphore = cacheEntry != newCacheEntry ? cacheEntry.AddSemaphore() : null;
            }
            else
            {
                semaphore = null;
            }
            return false;
        }

        public void Set<T>(string key, T value, TimeSpan expirationTime, params string[] removeGroupKey)
        {
            DateTime now = DateTime.UtcNow;

            CacheEntry cacheEntry;
            if (_cache.TryGetValue(key, out cacheEntry))
            {
                // KeepAlive restarts the expiry and clears the lock before the new value and
                // groups are stored and waiters are released.
                cacheEntry.KeepAlive(now, expirationTime);
                cacheEntry.Object = value;
                cacheEntry.Groups = removeGroupKey;
                cacheEntry.SignalSemaphores();
            }
            else
            {
                _cache[key] = new CacheEntry(now, expirationTime)
                {
                    Object = value,
                    Groups = removeGroupKey
                };
            }

            // The delay of the first scan is this Set's expiration time; a Set made while a scan
            // is pending does not change it.
            ScheduleScanForExpiredItemsOnlyOnce(expirationTime);
        }

        public void Remove(string key)
        {
            _cache.Remove(key);
        }

        /// <summary>
        /// A null array is ignored; all named groups get the same timestamp.
        /// </summary>
        public void RemoveGroup(params string[] removeGroupKey)
        {
            if (removeGroupKey != null)
            {
                DateTime now = DateTime.UtcNow;

                foreach (string group in removeGroupKey)
                {
                    _groupsClear[group] = now;
                }
            }
        }

        public void Clear()
        {
            _cache.Clear();
            _groupsClear.Clear();
        }

        private void ScheduleScanForExpiredItemsOnlyOnce(TimeSpan sleepTime)
        {
            if (_scanningInProgress)
            {
                return;
            }

            lock (_scanningLock)
            {
                if (!_scanningInProgress)
                {
                    _scanningInProgress = true;
                    // Dispose cancels this delay, which ends the task before the scan runs.
                    Task.Factory.StartNew(async () =>
                    {
                        await Task.Delay(sleepTime, _cancellationTokenSource.Token);
                        ScanForExpiredItems();
                    }, CancellationToken.None, TaskCreationOptions.DenyChildAttach, TaskScheduler.Default);
                }
            }
        }

        /// <summary>
        /// Locked entries are not removed here: IsExpired is false for them and the group check
        /// skips them.
        /// </summary>
        private void ScanForExpiredItems()
        {
            var now = DateTime.UtcNow;
            foreach (var key in _cache.Keys.ToArray())
            {
                // A key may have been removed after the snapshot was taken.
                CacheEntry value;
                if (!_cache.TryGetValue(key, out value))
                {
                    continue;
                }
                if(value.IsExpired(now))
                {
                    _cache.Remove(key);
                }
                else if(value.Groups != null)
                {
                    foreach(string groupKey in value.Groups)
                    {
                        DateTime clearDateTime;
                        if (_groupsClear.TryGetValue(groupKey, out clearDateTime) && !value.InProgress && !value.IsValid(clearDateTime))
                        {
                            _cache.Remove(key);
                            break;
                        }
                    }
                }
            }

            // The flag is cleared before rescheduling so that the call below can schedule the next
            // pass.
            _scanningInProgress = false;

            // Clear times are discarded after each pass, so a RemoveGroup affects entries only
            // until the next pass finishes.
            _groupsClear.Clear();

            if (_cache.Any())
            {
                ScheduleScanForExpiredItemsOnlyOnce(TimeSpan.FromMinutes(5));
            }
        }

        public void Dispose()
        {
            Clear();

            _cancellationTokenSource.Cancel();
        }

        public class CacheEntry
        {
            /// <summary>
            /// Weak, so a value with no other reference can be collected; a stored null also reads
            /// as no value.
            /// </summary>
            private WeakReference _object;
            private DateTime _cachedTime;
            private TimeSpan _expirationTime;
            private int _inProgress;
            private readonly ConcurrentBag<SemaphoreSlim> _semaphores = new ConcurrentBag<SemaphoreSlim>();

            public string[] Groups;

            public CacheEntry(DateTime now, TimeSpan expirationTime)
            {
                _cachedTime = now;
                _expirationTime = expirationTime;
            }

            public bool IsValid(DateTime testTime)
            {
                if(!HasValue || InProgress)
                {
                    return false;
                }

                return testTime < _cachedTime;
            }

            public bool IsExpired(DateTime now)
            {
                if(InProgress)
                {
                    return false;
                }

                if(!HasValue)
                {
                    return true;
                }

                // With an expiration of 30s and a cache time of t=0s, the entry expires at any
                // time after t=30s, not at exactly t=30s.
                return now.Add(-_expirationTime) > _cachedTime;
            }

            public SemaphoreSlim AddSemaphore()
            {
                var semaphore = new SemaphoreSlim(0);
                _semaphores.Add(semaphore);
                // A Set that finished before the add has signalled already, so the semaphore is
                // released here.
                if (!InProgress)
                {
                    SignalSemaphores();
                }
                return semaphore;
            }

            public void SignalSemaphores()
            {
                while (_semaphores.TryTake(out SemaphoreSlim semaphore))
                {
                    semaphore.Release();
                }
            }

            public object Object
            {
                get { return _object?.Target; }
                set { _object = new WeakReference(value); }
            }

            public bool HasValue { get { return _object?.IsAlive == true; } }

            public bool InProgress
            {
                get
                {
                    return _inProgress == 1;
                }
            }

            /// <summary>
            /// Compare-and-swap of 0 to 1; returns true only for the caller that made the change.
            /// </summary>
            public bool Lock()
            {
                return Interlocked.CompareExchange(ref _inProgress, 1, 0) == 0;
            }

            public void KeepAlive(DateTime now, TimeSpan expirationTime)
            {
                _cachedTime = now;
                _expirationTime = expirationTime;
                Interlocked.Exchange(ref _inProgress, 0);
            }
        }
    }
}
