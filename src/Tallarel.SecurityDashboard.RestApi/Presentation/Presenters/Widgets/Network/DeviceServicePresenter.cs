/*
 * Converts a domain device service into a REST ServiceModel that carries only its Id and Name.
 */
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using Tallarel.SecurityDashboard.RestModels.Widget.Network;
using Tallarel.SecurityDashboard.nVision.Proxy.Data;
using DomainDevice = Tallarel.SecurityDashboard.DomainModel.nVision.Device;
using Tallarel.SecurityDashboard.DomainModel.nVision;
using DomainDeviceService = Tallarel.SecurityDashboard.DomainModel.nVision.DeviceService;


namespace Tallarel.SecurityDashboard.RestApi.Presentation.Presenters.Widgets.Network
{
    public class DeviceServicePresenter : IPresenter<DomainDeviceService, ServiceModel>
    {
        /// <summary>
        /// Null input returns null rather than throwing, so a missing service passes through as a
        /// null model. Any null check is left to whoever consumes the result.
        /// </summary>
        public ServiceModel Present(DomainDeviceService presentable)
        {
            if (presentable == null)
            {
                return null;
            }

            var result = new ServiceModel
            {
                Id = presentable.Id,
                Name = presentable.Name

            };

            return result;
        }
    }
}
