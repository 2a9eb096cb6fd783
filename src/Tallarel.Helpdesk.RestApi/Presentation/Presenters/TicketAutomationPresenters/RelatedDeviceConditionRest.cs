/*
 * Presents a related-device condition in REST form, with a FullOperatorIs operator and a device
 * argument. The device is converted by the injected device presenter after the base presenter
 * builds the object.
 */
namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketAutomationPresenters
{
    using Tallarel.Core.App.IoC;
    using Tallarel.Helpdesk.DomainModel.Automations.Tickets;
    using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions;
    using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;
    using Tallarel.Helpdesk.RestModels.Resources.Automation;
    using Tallarel.HelpDesk.Domain.Model.Devices.Rest;

    public class RelatedDeviceConditionRest : ConditionWithArgument<FullOperatorIs, Device>
    {
    }

    [Component]
    public class TicketRelatedDeviceConditionPresenter : ATicketConditionPresenter<
        RelatedDeviceCondition,
        RelatedDeviceConditionRest>
    {
        /// <summary>
        /// The device presenter is supplied through the constructor. It converts the domain device
        /// type, named in full, into the REST Device.
        /// </summary>
        private readonly IPresenter<Helpdesk.DomainModel.DevicesAndDepartments.Device, Device> _devicePresenter;

        public TicketRelatedDeviceConditionPresenter(IPresenter<Helpdesk.DomainModel.DevicesAndDepartments.Device, Device> devicePresenter)
        {
            this._devicePresenter = devicePresenter;
        }

        public override RelatedDeviceConditionRest Present(RelatedDeviceCondition condition)
        {
            RelatedDeviceConditionRest restCondition = base.Present(condition);

            restCondition.Operator = condition.Operator;
            // This uses the same null guard as the device-changed presenter. Conversion runs only
            // for a present device, and otherwise the REST argument stays null.
            restCondition.Argument = condition.Argument != null ? this._devicePresenter.Present(condition.Argument) : null;

            return restCondition;
        }
    }
}
