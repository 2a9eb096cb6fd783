/*
 * Describes an automation action that carries text in ExtendSubject for extending a ticket
 * subject. The public constructor stores the value as given, without checks, and the protected one
 * leaves it unset.
 */
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.Automations.Tickets.TicketActions
{
    public class ExtendTicketSubjectAction : Action, IActionType<TicketActionType>
    {
        public TicketActionType Type => TicketActionType.ExtendTicketSubject;

        public string ExtendSubject { get; set; }

        public ExtendTicketSubjectAction(string extendSubject)
        {
            ExtendSubject = extendSubject;
        }
        protected ExtendTicketSubjectAction()
        {

        }
    }
}
