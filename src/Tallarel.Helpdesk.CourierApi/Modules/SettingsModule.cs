/*
 * Clears the cached settings when told they changed, returning silently if the shared container
 * was never initialized, because constructing a CourierContext before Init would fail.
 */
using Tallarel.Core.Domain.Interface.Settings;
using Tallarel.Courier;

namespace Tallarel.Helpdesk.CourierApi.Modules
{
    public class SettingsModule : CourierModule, ISettingsModule
    {
        public void NotifySettingsChanged()
        {
            if (!CourierContext.IsInit)
            {
                return;
            }
            using (var ctx = new CourierContext())
            {
                var repo = ctx.Resolve<INVisionSettingsService>();
                repo.ClearCache();
            }
        }
    }
}
