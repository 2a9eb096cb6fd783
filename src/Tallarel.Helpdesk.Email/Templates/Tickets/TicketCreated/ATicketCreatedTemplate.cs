/*
 * Base for ticket-created emails. Each message is stamped with the TicketCreatedEvent instead of
 * the ticket, and each subclass picks the receiver.
 */
using Tallarel.Helpdesk.DomainModel.Email;
using Tallarel.Helpdesk.Email.TemplateProcessors;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;

namespace Tallarel.Helpdesk.Email.Templates.Tickets.TicketCreated;

public abstract class ATicketCreatedTemplate : ATicketTemplate<TicketCreatedTemplateData>
{
    protected ATicketCreatedTemplate(IEmailDbContext emailDbContext, MessageIdGenerator messageIdGenerator) : base(emailDbContext, messageIdGenerator)
    { }

    protected override EmailStamp EmailStamp { get => new TicketEmailStamp(EmailStampDirection.Outgoing, null, Receiver, MessageId, Input.TicketCreatedEvent); }
}
