/*
 * Fits the domain device's ToRest extension to the presenter interface, so devices can be injected
 * and presented like other resources.
 */
namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters {
    using Tallarel.Helpdesk.DomainModel.DevicesAndDepartments;
    using Tallarel.HelpDesk.Domain.Model.Devices.Rest;
    using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
    using System.Web;

    public class DevicePresenter : IPresenter<Tallarel.Helpdesk.DomainModel.DevicesAndDepartments.Device,Tallarel.HelpDesk.Domain.Model.Devices.Rest.Device> {
        /// <summary>
        /// The argument is passed straight to ToRest without a null check.
        /// </summary>
        public Tallarel.HelpDesk.Domain.Model.Devices.Rest.Device Present(Tallarel.Helpdesk.DomainModel.DevicesAndDepartments.Device presentable) {
            return presentable.ToRest();
        }
    }
}
