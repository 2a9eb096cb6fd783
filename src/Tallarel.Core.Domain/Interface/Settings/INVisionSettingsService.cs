/*
 * Gets NVisionSettings, optionally forced, and offers ClearCache to drop cached settings.
 */
using Tallarel.Core.Domain.Model.Courier.Settings;

namespace Tallarel.Core.Domain.Interface.Settings
{
    public interface INVisionSettingsService
    {
        NVisionSettings Get(bool force = false);

        void ClearCache();
    }
}
