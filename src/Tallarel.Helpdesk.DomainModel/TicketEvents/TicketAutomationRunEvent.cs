/*
 * Records an automation run on a ticket together with the ids of the events produced by its
 * succeeded and failed action runs, stored as '|'-joined strings and parsed back into Guids on
 * each read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.DomainModel.TicketEvents
{
    public class TicketAutomationRunEvent : TicketEvent
    {
        public TicketAutomationRunEvent(Origin origin, Ticket ticket, AutomationRun automationRun, IEnumerable<AutomationActionRun> actionRuns)
            : base(origin, ticket, TicketEventType.AutomationRun, false)
        {
            AutomationRun = automationRun;
            var ticketId = ticket.Id;
            // Keeps only non-null runs with the wanted outcome whose event belongs to this ticket;
            // ticketId is read once so the lambda compares against a fixed value.
            Func<bool, AutomationActionRun, bool> succeededFlagIs = (succeeded, x) =>
                x != null && x.Succeeded == succeeded && x.TicketEvent != null && x.TicketEvent.Ticket.Id == ticketId;
            SucceededActionEventIdsSerialized = string.Join("|", actionRuns.Where(x => succeededFlagIs(true, x))
                                                                                 .Select(x => x.TicketEvent.Id.ToString()));
            FailedActionEventIdsSerialized = string.Join("|", actionRuns.Where(x => succeededFlagIs(false, x))
                                                                              .Select(x => x.TicketEvent.Id.ToString()));
        }
        protected TicketAutomationRunEvent() { }

        /// <summary>
        /// RemoveEmptyEntries makes the empty string stored when no run matched yield no ids; two
        /// ids joined as 'id1|id2' give two Guids, parsed again on every enumeration.
        /// </summary>
        public IEnumerable<Guid> FailedActionEventIds => FailedActionEventIdsSerialized.Split(new []{'|'}, StringSplitOptions.RemoveEmptyEntries).Select(Guid.Parse);
        public IEnumerable<Guid> SucceededActionEventIds => SucceededActionEventIdsSerialized.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries).Select(Guid.Parse);
    }
}
