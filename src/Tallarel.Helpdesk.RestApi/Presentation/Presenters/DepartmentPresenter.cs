/*
 * Fits the domain department's ToRest extension to the presenter interface, so departments can be
 * injected and presented like other resources.
 */
namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters {
    using Tallarel.Helpdesk.DomainModel.DevicesAndDepartments;
    using Tallarel.HelpDesk.Domain.Model.Devices.Rest;
    using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
    using System.Web;

    public class DepartmentPresenter : IPresenter<Tallarel.Helpdesk.DomainModel.DevicesAndDepartments.Department, Tallarel.HelpDesk.Domain.Model.Devices.Rest.Department> {
        /// <summary>
        /// The argument is passed straight to ToRest without a null check.
        /// </summary>
        public Tallarel.HelpDesk.Domain.Model.Devices.Rest.Department Present(Tallarel.Helpdesk.DomainModel.DevicesAndDepartments.Department presentable) {
            return presentable.ToRest();
        }
    }
}
