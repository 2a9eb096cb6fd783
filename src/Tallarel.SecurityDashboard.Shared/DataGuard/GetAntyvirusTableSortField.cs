/*
 * Lists the antivirus table sort keys. deviceNameAsc is value 0, so ParseEnum returns it for empty
 * or unknown text.
 */
namespace Tallarel.SecurityDashboard.Shared.DataGuard
{
    public enum GetAntyvirusTableSortField
    {
        deviceNameAsc,
        deviceNameDesc,
        deviceIp,
        realTimeProtection,
        avName,
        lastScanDesc,
        lastScanAsc,
        signatureDateAsc,
        signatureDateDesc,
    }
}
