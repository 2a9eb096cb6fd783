/*
 * Lets callers request Data Guard device tables with a typed sort field instead of a raw string.
 * The interface takes the sort field as text. Each extension overload only converts its typed
 * argument with ToString() and forwards the call with the same map id.
 */
using Tallarel.SecurityDashboard.Shared.DataGuard;

namespace Tallarel.SecurityDashboard.nVision.Proxy.CourierApi
{
    public interface IDataGuardRemoteModule
    {
        FirewallData[] GetFirewallTable(int mapId, string sortField);

        BitLockerData[] GetBitLockerTable(int mapId, string sortField);

        AntivirusData2[] GetAntyvirusTable(int mapId, string sortField);
    }

    public static class DataGuardRemoteModuleExtensions
    {
        public static FirewallData[] GetFirewallTable(this IDataGuardRemoteModule module, int mapId, GetFirewallTableSortField sortField)
        {
            // The text from ToString() is what the remote module receives, so changing how the
            // sort-field type prints changes the sort request.
            return module.GetFirewallTable(mapId, sortField.ToString());
        }

        public static BitLockerData[] GetBitLockerTable(this IDataGuardRemoteModule module, int mapId, GetBitLockerTableSortField sortField)
        {
            return module.GetBitLockerTable(mapId, sortField.ToString());
        }

        public static AntivirusData2[] GetAntyvirusTable(this IDataGuardRemoteModule module, int mapId, GetAntyvirusTableSortField sortField)
        {
            return module.GetAntyvirusTable(mapId, sortField.ToString());
        }
    }
}
