/*
 * Reads settings from the remote module through a time cache keyed by CacheKey with a five-second
 * expiry, and falls back when the remote call fails. The fallbacks are tried in order: the last
 * remotely read copy in a static field, then a copy stored through the database cache service,
 * then a new default NVisionSettings. The database copy is written after the first successful
 * remote read. ClearCache resets both static fields along with the cache entry.
 */
using System;
using System.Threading.Tasks;
using Tallarel.Core.Domain.Interface.Courier.Modules;
using Tallarel.Core.Domain.Interface.Settings;
using Tallarel.Core.Domain.Interface.Utils;
using Tallarel.Core.Domain.Model.Courier.Settings;

namespace Tallarel.Core.App.Service.Settings
{
    public class NVisionSettingsService :
        INVisionSettingsService
    {
        public const string CacheKey = "NVisionSettings";
        public const int ExpirationTimeInSeconds = 5;

        private readonly ITimeCacheService _cacheService;
        private readonly ISettingsRemoteModule _settingsRemoteModule;
        private readonly ICacheService _dbCacheService;
        private static NVisionSettings _emergencyCopy;
        /// <summary>
        /// Static, so it is shared by every instance; it is set after a successful database write
        /// so that later remote reads skip the write.
        /// </summary>
        private static bool _copySavedInDb;
        public NVisionSettingsService(ISettingsRemoteModule settingsRemoteModule, ITimeCacheService cacheService, ICacheService dbCacheService)
        {
            _settingsRemoteModule = settingsRemoteModule;
            _cacheService = cacheService;
            _dbCacheService = dbCacheService;
        }

        public void ClearCache()
        {
            _emergencyCopy = null;
            _copySavedInDb = false;
            _cacheService.Remove(CacheKey);
        }

        public NVisionSettings Get(bool force)
        {
            if (force)
            {
                // A forced read also drops the emergency copy, so if the remote call then fails,
                // the result comes from the database copy or from defaults.
                ClearCache();
            }

            // The generator's Task is awaited synchronously with GetResult, so Get blocks the
            // caller until the cache returns a value.
            return _cacheService.GetOrGenerate(CacheKey, TimeSpan.FromSeconds(ExpirationTimeInSeconds),
                () =>
                {
                    try
                    {
                        var current = _emergencyCopy = _settingsRemoteModule.Get();
                        if (!_copySavedInDb)
                        {
                            // A failed database write is ignored and leaves the flag false, so the
                            // next remote read tries the write again.
                            try
                            {
                                _dbCacheService.Set(current);
                                _copySavedInDb = true;
                            }
                            catch (Exception)
                            {
                            }
                        }

                        return Task.FromResult(current);
                    }
                    catch (Exception)
                    {
                        if (_emergencyCopy != null)
                            return Task.FromResult(_emergencyCopy);

                        try
                        {
                            var fromDb = _dbCacheService.Get<NVisionSettings>();
                            if (fromDb != null)
                                return Task.FromResult(fromDb);
                        }
                        catch (Exception)
                        {
                        }

                        return Task.FromResult(new NVisionSettings());
                    }
                }).ConfigureAwait(false).GetAwaiter().GetResult();
        }



    }
}
