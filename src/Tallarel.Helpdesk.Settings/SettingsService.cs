/*
 * Returns settings from the remote module and caches each fresh copy. If that call throws
 * NVisionNotConnected, the last cached copy is returned instead.
 */
using Tallarel.Helpdesk.DomainCore;
using Tallarel.Helpdesk.Exceptions;

namespace Tallarel.Helpdesk.Settings
{
    public class SettingsService : ISettingsService
    {
        private readonly ISettingsRemoteModule _settingsRemoteModule;
        private readonly ICacheService _cacheService;

        public SettingsService(ISettingsRemoteModule settingsRemoteModule, ICacheService cacheService)
        {
            _settingsRemoteModule = settingsRemoteModule;
            _cacheService = cacheService;
        }

        public NVisionSettings Get()
        {
            try
            {
                var settings = _settingsRemoteModule.Get();
                // The cache is written before the return, so the fallback always holds the latest
                // successful fetch.
                _cacheService.Set(settings);
                return settings;
            }
            catch (NVisionNotConnected)
            {
                // Only NVisionNotConnected is caught here, so any other exception from the fetch
                // or from the cache reaches the caller.
                return _cacheService.Get<NVisionSettings>();
            }
        }
    }
}
