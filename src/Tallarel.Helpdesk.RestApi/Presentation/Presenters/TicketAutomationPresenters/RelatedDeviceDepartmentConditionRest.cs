/*
 * Presents a condition on the related device's department in REST form. The base presenter builds
 * the object, this class copies the FullOperatorIs operator, and an injected department presenter
 * converts the department argument.
 */
namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketAutomationPresenters
{
    using Tallarel.Core.App.IoC;
    using Tallarel.Helpdesk.DomainModel.Automations.Tickets;
    using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions;
    using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;
    using Tallarel.Helpdesk.RestModels.Resources.Automation;
    using Tallarel.HelpDesk.Domain.Model.Devices.Rest;

    public class RelatedDeviceDepartmentConditionRest : ConditionWithArgument<FullOperatorIs, Department>
    {
    }

    [Component]
    public class TicketRelatedDeviceDepartmentConditionPresenter : ATicketConditionPresenter<
            RelatedDeviceDepartmentCondition,
            RelatedDeviceDepartmentConditionRest>
    {
        /// <summary>
        /// This converts the domain DevicesAndDepartments Department into the REST Department. The
        /// full domain name keeps it apart from the imported REST type with the same short name.
        /// </summary>
        private readonly IPresenter<Helpdesk.DomainModel.DevicesAndDepartments.Department, Department> _departmentPresenter;

        public TicketRelatedDeviceDepartmentConditionPresenter(IPresenter<Helpdesk.DomainModel.DevicesAndDepartments.Department, Department> departmentPresenter)
        {
            this._departmentPresenter = departmentPresenter;
        }

        public override RelatedDeviceDepartmentConditionRest Present(RelatedDeviceDepartmentCondition condition)
        {
            RelatedDeviceDepartmentConditionRest restCondition = base.Present(condition);

            restCondition.Operator = condition.Operator;
            // The department is converted only when the condition has one. A missing department
            // leaves the REST argument null and the department presenter is never called.
            restCondition.Argument = condition.Argument != null ? this._departmentPresenter.Present(condition.Argument) : null;

            return restCondition;
        }
    }
}
