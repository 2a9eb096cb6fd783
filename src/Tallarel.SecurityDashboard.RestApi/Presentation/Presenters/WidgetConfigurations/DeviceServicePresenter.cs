/*
 * Maps a domain device service to the widget-configuration DeviceService by copying only Id and
 * Name; the RS alias tells apart the two types that share that name.
 */
using Tallarel.SecurityDashboard.DomainModel.nVision;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using RS = Tallarel.SecurityDashboard.RestModels.Widget.Configuration;

namespace Tallarel.SecurityDashboard.RestApi.Presentation.Presenters.WidgetConfigurations
{
    public class DeviceServicePresenter : IPresenter<DeviceService, RS.DeviceService>
    {
        public RS.DeviceService Present(DeviceService presentable)
        {
            return new RS.DeviceService
            {
                Id = presentable.Id,
                Name = presentable.Name,
            };
        }
    }
}
