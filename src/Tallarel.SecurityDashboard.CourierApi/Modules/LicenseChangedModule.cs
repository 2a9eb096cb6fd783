/*
 * Handles license-change notifications by refreshing licenses through a service resolved inside a
 * short-lived courier context.
 */
using Tallarel.Courier;
using Tallarel.SecurityDashboard.Dashboard;

namespace Tallarel.SecurityDashboard.CourierApi.Modules
{
    public class LicenseChangedModule : CourierModule, ILicenseChangedModule
    {
        public void LicenseChanged()
        {
            // Return quietly when no container is set, because constructing a context would fail.
            if (!CourierContext.IsInit)
            {
                return;
            }

            using (var context = new CourierContext())
            {
                var licenseRefreshService = context.Resolve<ILicenseRefreshService>();
                if (licenseRefreshService == null)
                {
                    return;
                }

                licenseRefreshService.Refresh();
            }
        }
    }
}
