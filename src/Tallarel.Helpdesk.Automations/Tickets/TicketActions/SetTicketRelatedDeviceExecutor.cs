/*
 * Carries out a set-related-device automation action on a ticket that a converter resolves from
 * the target, and writes the change through the ticket repository. The constructor wraps the
 * supplied converter in ToUnclosedTicketConverter before handing it to the base executor. Execute
 * then updates only the related device.
 */
using System.Linq;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.Automations.Tickets.TicketActions.TargetConverters;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Actions;

namespace Tallarel.Helpdesk.Automations.Tickets.TicketActions
{
    /// <summary>
    /// Sets an open ticket's related device when it differs from the current one.
    /// </summary>
    public class SetTicketRelatedDeviceExecutor<T> : BaseTicketExecutor<T, SetTicketRelatedDeviceAction>
    {
        private readonly ITicketRepository _ticketRepository;

        public SetTicketRelatedDeviceExecutor(ITicketRepository ticketRepository, ITargetConverter<T, Ticket> targetConverter)
            : base(new ToUnclosedTicketConverter<T>(targetConverter))
        {
            _ticketRepository = ticketRepository;
        }

        protected override AutomationActionRun Execute(SetTicketRelatedDeviceAction action, Ticket ticket)
        {
            // The two are compared with ==; when they are equal, null is returned in place of a
            // run and the repository is not called.
            if (action.RelatedDevice == ticket.RelatedDevice)
            {
                return null;
            }

            // Only Id and RelatedDeviceId are set; the device id is null when the action carries
            // no device.
            var ticketUpdater = new TicketUpdater()
            {
                Id = ticket.Id,
                RelatedDeviceId = action.RelatedDevice?.Id
            };
            var result = _ticketRepository.Update(ticketUpdater);
            // Single throws unless Update returned exactly one item.
            return new AutomationActionRun(true, action, result.Single());
        }
    }
}
