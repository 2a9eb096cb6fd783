/*
 * Contract for reacting to a license change; takes no arguments.
 */
namespace Tallarel.SecurityDashboard.CourierApi.Modules
{
    public interface ILicenseChangedModule
    {
        void LicenseChanged();
    }
}
