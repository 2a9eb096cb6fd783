using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.DataGuard;
using Tallarel.SecurityDashboard.nVision.Proxy.Exceptions;
using Tallarel.SecurityDashboard.nVision.Proxy.CourierApi;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Data
{
    /// <summary>
    /// Sorting comes from the widget's SortField, cast to the remote module's sort enum.
    /// </summary>
    public class AntivirusDataService : IWidgetDataService<AntivirusWidget>
    {
        private readonly IDataGuardRemoteModule _dataGuardRemoteModule;

        public AntivirusDataService(IDataGuardRemoteModule dataGuardRemoteModule)
        {
            _dataGuardRemoteModule = dataGuardRemoteModule;
        }

        public object GetData(AntivirusWidget widget, object ordering)
        {
            // A locked dashboard throws before any remote call is made.
            Require.IsFalse(widget.Dashboard.Locked, () => new DashboardLockedException());
            // The cast keeps the numeric value, so SortField must share its numbering with
            // GetAntyvirusTableSortField.
            var antyvirusTable = _dataGuardRemoteModule.GetAntyvirusTable(widget.MapId,
                (SecurityDashboard.Shared.DataGuard.GetAntyvirusTableSortField)widget.SortField);
            // A null table is passed on as null rather than as an empty array.
            if (antyvirusTable == null)
            {
                return null;
            }

            // Null text fields become empty strings, and other values are copied as returned.
            // ToArray runs the projection once, here.
            return antyvirusTable
                .Select(d2 =>
                    new AntivirusData
                    {
                        DeviceName = d2.DeviceName ?? string.Empty,
                        DeviceIp = d2.DeviceIp ?? string.Empty,
                        DeviceInfo = d2.DeviceInfo ?? string.Empty,
                        SignatureVersion = d2.SignatureVersion,
                        LastScan = d2.LastScan,
                        TamperProtection = d2.TamperProtection,
                        RealTimeProtection = d2.RealTimeProtection,
                        AutomaticSampleSub = d2.AutomaticSampleSub,
                        AvName = d2.AvName,
                        SignatureDate = d2.SignatureDate,
                        CloudProtection = d2.CloutProtection,
                    })
                .ToArray();
        }
    }
}
