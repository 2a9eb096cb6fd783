/*
 * Sends a ticket email to Input.Receiver and inherits the TicketTemplate stamp rule: event-based
 * when Input.TicketEvent is set, the base stamp otherwise.
 */
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Email.TemplateProcessors;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;

namespace Tallarel.Helpdesk.Email.Templates.Tickets.Approval;

public class TicketWasRejectedTemplate : TicketTemplate
{
    public TicketWasRejectedTemplate(
        IEmailDbContext emailDbContext,
        MessageIdGenerator messageIdGenerator
    ) : base(emailDbContext, messageIdGenerator)
    {
    }

    protected override User Receiver => Input.Receiver;
}
