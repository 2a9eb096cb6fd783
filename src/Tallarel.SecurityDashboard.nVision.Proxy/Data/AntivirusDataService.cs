/*
 * Serves antivirus widget data. It first rejects locked dashboards, then fetches the antivirus
 * table for the widget's map from the DataGuard remote module, sorted by the widget's sort field,
 * and flattens each row into an AntivirusData.
 */
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.DataGuard;
using Tallarel.SecurityDashboard.nVision.Proxy.Exceptions;
using Tallarel.SecurityDashboard.nVision.Proxy.CourierApi;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Data
{
    public class AntivirusDataService : IWidgetDataService<AntivirusWidget>
    {
        private readonly IDataGuardRemoteModule _dataGuardRemoteModule;

        public AntivirusDataService(IDataGuardRemoteModule dataGuardRemoteModule)
        {
            _dataGuardRemoteModule = dataGuardRemoteModule;
        }

        public object GetData(AntivirusWidget widget, object ordering)
        {
            Require.IsFalse(widget.Dashboard.Locked, () => new DashboardLockedException());
            // The explicit cast keeps SortField's numeric value, so the widget's values must match
            // GetAntyvirusTableSortField members by number.
            var antyvirusTable = _dataGuardRemoteModule.GetAntyvirusTable(widget.MapId,
                (SecurityDashboard.Shared.DataGuard.GetAntyvirusTableSortField)widget.SortField);
            if (antyvirusTable == null)
            {
                // A missing table yields null rather than an empty array, so callers must handle
                // null.
                return null;
            }

            // Null name, IP and info become empty strings, and other fields pass through
            // unchanged, with CloudProtection taken from row.CloutProtection. ToArray builds the
            // result before returning.
            return antyvirusTable
                .Select(row =>
                    new AntivirusData
                    {
                        DeviceName = row.DeviceName ?? string.Empty,
                        DeviceIp = row.DeviceIp ?? string.Empty,
                        DeviceInfo = row.DeviceInfo ?? string.Empty,
                        SignatureVersion = row.SignatureVersion,
                        LastScan = row.LastScan,
                        TamperProtection = row.TamperProtection,
                        RealTimeProtection = row.RealTimeProtection,
                        AutomaticSampleSub = row.AutomaticSampleSub,
                        AvName = row.AvName,
                        SignatureDate = row.SignatureDate,
                        CloudProtection = row.CloutProtection,
                    })
                .ToArray();
        }
    }
}
