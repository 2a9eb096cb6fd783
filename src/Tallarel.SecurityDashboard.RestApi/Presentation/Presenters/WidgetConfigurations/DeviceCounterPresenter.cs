/*
 * Maps a domain device counter to the widget-configuration DeviceCounter by copying only Id and
 * Name; there is no null check, so a null input throws NullReferenceException.
 */
using Tallarel.SecurityDashboard.DomainModel.nVision;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

namespace Tallarel.SecurityDashboard.RestApi.Presentation.Presenters.WidgetConfigurations
{
    public class DeviceCounterPresenter : IPresenter<DeviceCounter, Tallarel.SecurityDashboard.RestModels.Widget.Configuration.DeviceCounter>
    {
        public Tallarel.SecurityDashboard.RestModels.Widget.Configuration.DeviceCounter Present(DeviceCounter presentable)
        {
            return new Tallarel.SecurityDashboard.RestModels.Widget.Configuration.DeviceCounter()
            {
                Id = presentable.Id,
                Name = presentable.Name,
            };
        }
    }
}
