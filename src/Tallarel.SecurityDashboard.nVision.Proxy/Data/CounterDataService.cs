/*
 * Serves data for a counter widget. Once the dashboard, device and counter checks pass, it maps
 * the widget's display range to a time range name. It then returns that counter's history from the
 * performance counter remote module. The ordering argument is not used.
 */
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Network;
using Tallarel.SecurityDashboard.nVision.Proxy.Exceptions;
using Tallarel.SecurityDashboard.nVision.Proxy.CourierApi;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Data
{
    public class CounterDataService : IWidgetDataService<CounterWidget>
    {
        private readonly IDeviceRepository _deviceRepository;
        private readonly IPerformanceCounterRemoteModule _performanceCounterRemoteModule;

        public CounterDataService(IPerformanceCounterRemoteModule performanceCounterRemoteModule,
            IDeviceRepository deviceRepository)
        {
            _deviceRepository = deviceRepository;
            _performanceCounterRemoteModule = performanceCounterRemoteModule;
        }

        public object GetData(CounterWidget widget, object ordering)
        {
            Require.IsFalse(widget.Dashboard.Locked, () => new DashboardLockedException());
            // The device must exist before Get is called with its id on the next check; otherwise
            // the request fails with DeviceNotFoundException.
            Require.IsTrue(_deviceRepository.GetAll().Any(d => d.Id == widget.DeviceId),
                () => new DeviceNotFoundException(widget.DeviceId));
            Require.IsTrue(_deviceRepository.Get(widget.DeviceId).Counters.Any(x => x.Id == widget.DeviceCounterId),
                () => new DeviceCounterNotFoundException(widget.DeviceCounterId));
            // Only the counter id and the range name are passed to the remote module.
            var timeRangeName = CounterRemoteModulesHelper.GetTimeRangeName(widget.DisplayRange);
            return _performanceCounterRemoteModule.GetCounterHistory(widget.DeviceCounterId, timeRangeName);
        }
    }
}
