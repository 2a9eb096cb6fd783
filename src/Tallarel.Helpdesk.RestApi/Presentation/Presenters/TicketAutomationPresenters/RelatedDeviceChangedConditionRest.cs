/*
 * Presents a related-device-changed condition in REST form. The base presenter builds the object,
 * this class copies the operator, and the domain device is converted to the REST Device through an
 * injected device presenter.
 */
namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketAutomationPresenters
{
    using Tallarel.Core.App.IoC;
    using Tallarel.Helpdesk.DomainModel.Automations.Tickets;
    using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions;
    using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;
    using Tallarel.Helpdesk.RestModels.Resources.Automation;
    using Tallarel.HelpDesk.Domain.Model.Devices.Rest;

    public class RelatedDeviceChangedConditionRest : ConditionWithArgument<FullChangedWithSetOperator, Device>
    {
    }

    [Component]
    public class TicketRelatedDeviceChangedConditionPresenter : ATicketConditionPresenter<
            RelatedDeviceChangedCondition,
            RelatedDeviceChangedConditionRest>
    {
        /// <summary>
        /// This presenter maps the domain DevicesAndDepartments Device to the REST Device imported
        /// from the Devices.Rest namespace. The full name is needed to tell the two Device types
        /// apart.
        /// </summary>
        private readonly IPresenter<Helpdesk.DomainModel.DevicesAndDepartments.Device, Device> _devicePresenter;

        public TicketRelatedDeviceChangedConditionPresenter(IPresenter<Helpdesk.DomainModel.DevicesAndDepartments.Device, Device> devicePresenter)
        {
            this._devicePresenter = devicePresenter;
        }

        public override RelatedDeviceChangedConditionRest Present(RelatedDeviceChangedCondition condition)
        {
            RelatedDeviceChangedConditionRest restCondition = base.Present(condition);

            restCondition.Operator = condition.Operator;
            // A device is converted only when one is present, so the device presenter never
            // receives null. A condition without a device keeps a null Argument.
            restCondition.Argument = condition.Argument != null ? this._devicePresenter.Present(condition.Argument) : null;

            return restCondition;
        }
    }
}
