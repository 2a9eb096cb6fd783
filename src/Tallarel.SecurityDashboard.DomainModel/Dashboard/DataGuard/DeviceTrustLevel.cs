/*
 * Three trust values; All is 0, so an unset field reads All.
 */
namespace Tallarel.SecurityDashboard.DomainModel.Dashboard.DataGuard
{
    public enum DeviceTrustLevel
    {
        All = 0,
        Trusted = 1,
        Untrusted = 2
    }
}
