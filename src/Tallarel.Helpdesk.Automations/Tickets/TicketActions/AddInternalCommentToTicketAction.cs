/*
 * Describes an automation action that adds an internal comment to a ticket, holding only the
 * comment text in Subject. The public constructor checks the text with Require.NotEmpty and
 * supplies the exception to raise; the protected constructor leaves Subject unset.
 */
using Tallarel.Conditionals;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.Exceptions;

namespace Tallarel.Helpdesk.Automations.Tickets.TicketActions
{
    public class AddInternalCommentToTicketAction : Action, IActionType<TicketActionType>
    {
        public TicketActionType Type => TicketActionType.AddInternalCommentToTicket;

        public string Subject { get; set; }

        public AddInternalCommentToTicketAction(string subject)
        {
            Require.NotEmpty(subject, () => new ArgumentException<AddInternalCommentToTicketAction>("Internal comment subject content cannot be null or emtpy"));     
            Subject = subject;
        }

        protected AddInternalCommentToTicketAction()
        {

        }
    }
}
