/*
 * Presents a service response-time widget. It finds the configured device in the device
 * repository, picks the configured service from that device, and presents both through their own
 * presenters. The display range and common widget fields are copied from the domain widget, and
 * the access service decides the read-only flag.
 */
using System.Linq;
using Tallarel.SecurityDashboard.DomainModel.nVision;
using Tallarel.SecurityDashboard.nVision.Proxy;
using Tallarel.SecurityDashboard.RestModels.Widget.Network;
using Tallarel.SecurityDashboard.Widgets;

namespace Tallarel.SecurityDashboard.RestApi.Presentation.Presenters.Widgets.Network
{
    public class ServiceResponseTimeWidgetPresenter : IPresenter<DomainModel.Dashboard.Network.ServiceResponseTimeWidget, ServiceResponseTimeWidget>
    {
        private readonly IPresenter<Device, DeviceModel> _devicePresenter;
        private readonly IDeviceRepository _deviceRepository;
        private readonly IPresenter<DeviceService, ServiceModel> _servicePresenter;
        private readonly IWidgetAccessService _widgetAccessService;

        public ServiceResponseTimeWidgetPresenter(IWidgetAccessService widgetAccessService,
            IPresenter<Device, DeviceModel> devicePresenter, IPresenter<DeviceService, ServiceModel> servicePresenter,
            IDeviceRepository deviceRepository)
        {
            _widgetAccessService = widgetAccessService;
            _devicePresenter = devicePresenter;
            _deviceRepository = deviceRepository;
            _servicePresenter = servicePresenter;
        }

        public ServiceResponseTimeWidget Present(DomainModel.Dashboard.Network.ServiceResponseTimeWidget presentable)
        {
            // Every call enumerates GetAll and keeps the first device whose Id equals DeviceId. If
            // nothing matches, device stays null.
            var device = _deviceRepository.GetAll().FirstOrDefault(d => d.Id == presentable.DeviceId);
            // service is null if the device is missing, its Services is null, or no service has
            // ServiceId. For example, a ServiceId absent from an existing device still presents
            // that device but passes null to the service presenter.
            var service = device?.Services?.FirstOrDefault(s => s.Id == presentable.ServiceId);

            return new ServiceResponseTimeWidget
            {
                Id = presentable.Id,
                Label = presentable.Label,
                DashboardId = presentable.Dashboard.Id,
                Row = presentable.Row,
                Column = presentable.Column,
                Readonly = _widgetAccessService.IsWidgetReadonly(presentable),
                LockedFreemium = presentable.Locked,
                Device = _devicePresenter.Present(device),
                Service = _servicePresenter.Present(service),
                DisplayRange = presentable.DisplayRange,
                LastUpdateDateTime = presentable.LastUpdateDateTime
            };
        }
    }
}
