/*
 * Closed-ticket presenter for department items, keyed by int and resolved through the department
 * repository that includes deleted departments.
 */
using Tallarel.Helpdesk.DevicesAndDepartments.Departments;
using System;
using Tallarel.Helpdesk.JsonSerialization;
using Tallarel.HelpDesk.Domain.Model.Devices.Rest;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using CoreDepartment = Tallarel.Helpdesk.DomainModel.DevicesAndDepartments.Department;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.ReportPresenters.ResultsPresenters
{
    public class ClosedTicketByDepartmentResultPresenter : AClosedReportResultPresenter<int, CoreDepartment, Department>
    {
        public ClosedTicketByDepartmentResultPresenter(
            IDepartmentRepositoryWithDeleted repository,
            IPresenter<CoreDepartment, Department> presenter,
            IJsonObjectSerializer jsonObjectSerializer)
            : base(repository, presenter, jsonObjectSerializer) { }

        protected override int ConvertIdentifier(object identifier)
        {
            // Convert.ToInt32 takes a boxed number or a numeric string, so 7 and "7" both give 7.
            // Null gives 0, and non-numeric text throws FormatException.
            return Convert.ToInt32(identifier);
        }
    }
}
