/*
 * Shared data and base class for ticket emails that may point at one ticket event and a ticket
 * URL. When Input.TicketEvent is null, the base stamp is kept; otherwise a new outgoing
 * TicketEmailStamp links the event, the receiver chosen by the subclass and MessageId, leaving the
 * sender null.
 */
using System;
using Tallarel.Helpdesk.DomainModel.Email;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Email.TemplateProcessors;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;

namespace Tallarel.Helpdesk.Email.Templates.Tickets.Approval;

public class TicketTemplateData : ATicketTemplateData
{
    public TicketEvent? TicketEvent { get; set; }
    public Uri? TicketUrl { get; set; }
}

public abstract class TicketTemplate : ATicketTemplate<TicketTemplateData>
{
    public TicketTemplate(
        IEmailDbContext emailDbContext,
        MessageIdGenerator messageIdGenerator
    ) : base(emailDbContext, messageIdGenerator)
    {
    }

    protected override EmailStamp EmailStamp => Input.TicketEvent == null
        ? base.EmailStamp
        : new TicketEmailStamp(
            direction: EmailStampDirection.Outgoing,
            from: null,
        to: Receiver,
            messageId: MessageId,
            ticketEvent: Input.TicketEvent
        );
}
