/*
 * Maps a domain device to the network widget's REST device model, copying only its id and display
 * name.
 */
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Network;
using Tallarel.SecurityDashboard.DomainModel.nVision;
using Tallarel.SecurityDashboard.RestModels.Widget.Network;
using Tallarel.SecurityDashboard.nVision.Proxy.Data;
using DeviceModel = Tallarel.SecurityDashboard.RestModels.Widget.Network.DeviceModel;
using DomainDevice = Tallarel.SecurityDashboard.DomainModel.nVision.Device;

namespace Tallarel.SecurityDashboard.RestApi.Presentation.Presenters.Widgets.Network
{
    /// <summary>
    /// Has no fields, so one instance can present any number of devices.
    /// </summary>
    public class DevicePresenter : IPresenter<DomainDevice, DeviceModel>
        
    {
        public DeviceModel Present(DomainDevice presentable)
        {
            // A null device gives a null model instead of throwing.
            if (presentable == null)
            {
                return null;
            }

            // The domain DisplayName becomes DeviceName, and any other model properties keep their
            // default values.
            var result = new DeviceModel
            {
                Id = presentable.Id,
                DeviceName = presentable.DisplayName

            };

            return result;
        }
    }
}
