/*
 * Sends a ticket email to Input.Watcher from TicketCategoryChangedByUserTemplateData. EmailStamp
 * creates a fresh outgoing TicketEmailStamp per read, binding Input.TicketCategoryChangedEvent,
 * the watcher as recipient and MessageId, with a null sender and no fallback when the event is
 * null.
 */
using Tallarel.Helpdesk.DomainModel.Email;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Email.TemplateProcessors;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;

namespace Tallarel.Helpdesk.Email.Templates.Tickets.TicketCategoryChanged;

public class TicketCategoryChangedByUserWatcherTemplate : ATicketTemplate<TicketCategoryChangedByUserTemplateData>
{
    public TicketCategoryChangedByUserWatcherTemplate(
        IEmailDbContext emailDbContext,
        MessageIdGenerator messageIdGenerator
    ) : base(emailDbContext, messageIdGenerator)
    {
    }

    protected override EmailStamp EmailStamp => new TicketEmailStamp(
        EmailStampDirection.Outgoing,
        from: null,
        to: Receiver,
        messageId: MessageId,
        ticketEvent: Input.TicketCategoryChangedEvent
    );

    protected override User Receiver => Input.Watcher;
}
