/*
 * Returns the BitLocker table for a widget's map straight from the DataGuard remote module,
 * without mapping it, after rejecting widgets whose dashboard is locked.
 */
using Tallarel.Core.Domain;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.DataGuard;
using Tallarel.SecurityDashboard.nVision.Proxy.Exceptions;
using Tallarel.SecurityDashboard.nVision.Proxy.CourierApi;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Data
{
    public class BitLockerDataService : IWidgetDataService<BitLockerWidget>
    {
        private readonly IDataGuardRemoteModule _dataGuardRemoteModule;

        public BitLockerDataService(IDataGuardRemoteModule dataGuardRemoteModule)
        {
            _dataGuardRemoteModule = dataGuardRemoteModule;
        }

        public object GetData(BitLockerWidget widget, object ordering)
        {
            Require.IsFalse(widget.Dashboard.Locked, () => new DashboardLockedException());
            // The cast carries SortField's numeric value unchanged into
            // GetBitLockerTableSortField, so the two must agree by number.
            return _dataGuardRemoteModule.GetBitLockerTable(widget.MapId,
                    (SecurityDashboard.Shared.DataGuard.GetBitLockerTableSortField) widget.SortField);
        }
    }
}
