/*
 * Converts a domain device counter into a REST CounterModel that carries just its Id and Name.
 */
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Network;
using Tallarel.SecurityDashboard.DomainModel.nVision;
using Tallarel.SecurityDashboard.RestModels.Widget.Network;
using Tallarel.SecurityDashboard.nVision.Proxy.Data;
using DomainDeviceCounter = Tallarel.SecurityDashboard.DomainModel.nVision.DeviceCounter;

namespace Tallarel.SecurityDashboard.RestApi.Presentation.Presenters.Widgets.Network
{
    public class DeviceCounterPresenter : IPresenter<DomainDeviceCounter, CounterModel>

    {
        /// <summary>
        /// A null counter yields null instead of throwing, so a caller mapping a list gets null
        /// entries for missing counters. Only Id and Name are carried over.
        /// </summary>
        public CounterModel Present(DomainDeviceCounter presentable)
        {
            if (presentable == null)
            {
                return null;
            }

            var result = new CounterModel
            {
                Id = presentable.Id,
                Name = presentable.Name            

            };

            return result;
        }
    }
}
