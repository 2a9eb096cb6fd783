/*
 * Presents a network counter widget. It resolves the stored device and counter ids against the
 * device repository and hands the objects it finds to the device and counter presenters. The
 * widget's identity, layout, lock, display range and timestamp are copied directly.
 */
using System.Linq;
using Tallarel.SecurityDashboard.DomainModel.nVision;
using Tallarel.SecurityDashboard.nVision.Proxy;
using Tallarel.SecurityDashboard.RestModels.Widget.Network;
using Tallarel.SecurityDashboard.Widgets;

namespace Tallarel.SecurityDashboard.RestApi.Presentation.Presenters.Widgets.Network
{
    public class CounterWidgetPresenter : IPresenter<DomainModel.Dashboard.Network.CounterWidget, CounterWidget>
    {
        private readonly IPresenter<DeviceCounter, CounterModel> _counterPresenter;
        private readonly IPresenter<Device, DeviceModel> _devicePresenter;
        private readonly IDeviceRepository _deviceRepository;
        private readonly IWidgetAccessService _widgetAccessService;

        public CounterWidgetPresenter(IWidgetAccessService widgetAccessService, IPresenter<Device, DeviceModel> devicePresenter,
            IPresenter<DeviceCounter, CounterModel> counterPresenter, IDeviceRepository deviceRepository)
        {
            _widgetAccessService = widgetAccessService;
            _devicePresenter = devicePresenter;
            _counterPresenter = counterPresenter;
            _deviceRepository = deviceRepository;
        }

        public CounterWidget Present(DomainModel.Dashboard.Network.CounterWidget presentable)
        {
            // GetAll is scanned linearly on every call, and the first device whose Id equals
            // DeviceId wins. If no device matches, device is null.
            var device = _deviceRepository.GetAll().FirstOrDefault(d => d.Id == presentable.DeviceId);
            // deviceCounter is null when the device is missing, its Counters list is null, or no
            // counter matches DeviceCounterId. Those nulls are passed on unchanged to the counter
            // and device presenters, whose handling decides the output.
            var deviceCounter = device?.Counters?.FirstOrDefault(s => s.Id == presentable.DeviceCounterId);

            return new CounterWidget
            {
                Id = presentable.Id,
                Label = presentable.Label,
                DashboardId = presentable.Dashboard.Id,
                Row = presentable.Row,
                Column = presentable.Column,
                Readonly = _widgetAccessService.IsWidgetReadonly(presentable),
                LockedFreemium = presentable.Locked,
                Counter = _counterPresenter.Present(deviceCounter),
                Device = _devicePresenter.Present(device),
                DisplayRange = presentable.DisplayRange,
                LastUpdateDateTime = presentable.LastUpdateDateTime
            };
        }
    }
}
