/*
 * Ticket email to Input.Receiver; when the data has a TicketEvent, TicketTemplate stamps it
 * against that event, and otherwise the base ticket stamp applies.
 */
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Email.TemplateProcessors;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;

namespace Tallarel.Helpdesk.Email.Templates.Tickets.Approval;

public class TicketWasAcceptedTemplate : TicketTemplate
{
    public TicketWasAcceptedTemplate(
        IEmailDbContext emailDbContext,
        MessageIdGenerator messageIdGenerator
    ) : base(emailDbContext, messageIdGenerator)
    {
    }

    protected override User Receiver => Input.Receiver;
}
