/*
 * Presents a set-related-device action whose argument is the action's related device converted by
 * the injected device presenter.
 */
using System;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Actions;
using Tallarel.Helpdesk.RestModels.Resources.Automation;
using Tallarel.HelpDesk.Domain.Model.Devices.Rest;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using Device = Tallarel.Helpdesk.DomainModel.DevicesAndDepartments.Device;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketAutomationPresenters
{
    public class SetTicketRelatedDeviceActionPresenter : ATicketActionPresenter<SetTicketRelatedDeviceAction, ActionWithArgument>
    {
        private readonly IPresenter<Device, Tallarel.HelpDesk.Domain.Model.Devices.Rest.Device> _devicePresenter;

        public SetTicketRelatedDeviceActionPresenter(IPresenter<Device, Tallarel.HelpDesk.Domain.Model.Devices.Rest.Device> devicePresenter)
        {
            _devicePresenter = devicePresenter;
        }

        public override ActionWithArgument Present(SetTicketRelatedDeviceAction action)
        {
            var rest = base.Present(action);
            // A null device skips the nested presenter and leaves the argument null. The Object
            // cast makes the conditional's result type object, so both the presented device and
            // null fit the untyped argument.
            rest.Argument = action.RelatedDevice != null ? _devicePresenter.Present(action.RelatedDevice) : (Object)null;

            return rest;
        }
    }
}
