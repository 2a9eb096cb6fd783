/*
 * Lists the BitLocker table sort keys. ParseEnum falls back to deviceNameAsc, the zero member, on
 * unrecognised input.
 */
namespace Tallarel.SecurityDashboard.Shared.DataGuard
{
    public enum GetBitLockerTableSortField
    {
        deviceNameAsc,
        deviceNameDesc,
        deviceIp,
        bitLockerStatus,
        tpmEnabled,
        tpmActivated,
    }
}
