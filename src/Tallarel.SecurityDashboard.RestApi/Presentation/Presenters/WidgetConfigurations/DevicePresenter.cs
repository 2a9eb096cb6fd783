/*
 * Builds the widget-configuration Device model from a domain device by copying Id, Type,
 * DisplayName and the IP address.
 */
using Tallarel.SecurityDashboard.DomainModel.nVision;
using Tallarel.SecurityDashboard.Shared.Extensions;
using Tallarel.SecurityDashboard.Shared.Network;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using RestDevice = Tallarel.SecurityDashboard.RestModels.Widget.Configuration.Device;

namespace Tallarel.SecurityDashboard.RestApi.Presentation.Presenters.WidgetConfigurations
{
    public class DevicePresenter : IPresenter<Device, Tallarel.SecurityDashboard.RestModels.Widget.Configuration.Device>
    {
        public Tallarel.SecurityDashboard.RestModels.Widget.Configuration.Device Present(Device presentable)
        {
            // Importance is turned into an EventImportance value by the ParseEnum extension, and
            // IpAddress is written to the REST field IdAddress.
            return new RestDevice
            {
                Id = presentable.Id,
                Type = presentable.Type,
                Importance = presentable.Importance.ParseEnum<EventImportance>(),
                DisplayName = presentable.DisplayName,
                IdAddress = presentable.IpAddress
            };
        }
    }
}
