/*
 * Lists the firewall sort keys. The @ prefix lets keywords be member names, so "private" parses to
 * @private.
 */
namespace Tallarel.SecurityDashboard.Shared.DataGuard
{
    public enum GetFirewallTableSortField
    {
        deviceNameAsc,
        deviceNameDesc,
        deviceIp,
        domain,
        @private,
        @public,
    }
}
