/*
 * Ticket email addressed to Input.Receiver; all stamping comes from TicketTemplate, so a null
 * TicketEvent falls back to the base ticket stamp and a set one is recorded in a TicketEmailStamp.
 */
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Email.TemplateProcessors;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;

namespace Tallarel.Helpdesk.Email.Templates.Tickets.Approval;

public class YouWereRemovedFromTheApprovalListAndYourDecisionWasWithdrawnTemplate : TicketTemplate
{
    public YouWereRemovedFromTheApprovalListAndYourDecisionWasWithdrawnTemplate(
        IEmailDbContext emailDbContext,
        MessageIdGenerator messageIdGenerator
    ) : base(emailDbContext, messageIdGenerator)
    {
    }

    protected override User Receiver => Input.Receiver;
}
