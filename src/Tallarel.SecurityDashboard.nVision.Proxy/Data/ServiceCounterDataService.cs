/*
 * Supplies the response-time history of one device service. GetData refuses a locked dashboard and
 * confirms that the device exists and then that the service exists on it. It then maps the
 * widget's display range to a time-range name and asks the remote counter module for that
 * service's history. The device check comes first, so the repository's Get is only reached for a
 * device id found in GetAll.
 */
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Network;
using Tallarel.SecurityDashboard.nVision.Proxy.CourierApi;
using Tallarel.SecurityDashboard.nVision.Proxy.Exceptions;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Data
{
    public class ServiceCounterDataService : IWidgetDataService<ServiceResponseTimeWidget>
    {
        private readonly IDeviceRepository _deviceRepository;

        private readonly IServiceCounterRemoteModule _serviceCounterRemoteModule;

        public ServiceCounterDataService(IServiceCounterRemoteModule serviceCounterRemoteModule,
            IDeviceRepository deviceRepository)
        {
            _deviceRepository = deviceRepository;
            _serviceCounterRemoteModule = serviceCounterRemoteModule;
        }

        public object GetData(ServiceResponseTimeWidget widget, object ordering)
        {
            Require.IsFalse<DashboardLockedException>(widget.Dashboard.Locked,
                () => new DashboardLockedException());

            Require.IsTrue<DeviceNotFoundException>(
                _deviceRepository.GetAll().Any(d => d.Id == widget.DeviceId),
                () => new DeviceNotFoundException(widget.DeviceId));

            // The service is looked up among the device's own services, so a service id that
            // belongs to another device is rejected too.
            Require.IsTrue<DeviceServiceNotFoundException>(
                _deviceRepository.Get(widget.DeviceId).Services.Any(x => x.Id == widget.ServiceId),
                () => new DeviceServiceNotFoundException(widget.ServiceId));

            var timespan = CounterRemoteModulesHelper.GetTimeRangeName(widget.DisplayRange);

            return _serviceCounterRemoteModule.GetServiceHistory(widget.ServiceId, timespan);
        }
    }
}
