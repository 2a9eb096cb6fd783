/*
 * Contract with a single Refresh operation that takes and returns nothing.
 */
namespace Tallarel.SecurityDashboard.Dashboard
{
    public interface ILicenseRefreshService
    {
        void Refresh();
    }
}
