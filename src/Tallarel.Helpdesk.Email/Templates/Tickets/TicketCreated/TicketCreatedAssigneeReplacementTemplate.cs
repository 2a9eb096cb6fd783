/*
 * Sends the ticket-created email to the replacement user for the assignee's ongoing absence.
 * Input.Assignee and its OngoingAbsence must be non-null for Receiver to resolve.
 */
using Tallarel.Core.Domain.Model.Utils.Email;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Email.TemplateProcessors;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;

namespace Tallarel.Helpdesk.Email.Templates.Tickets.TicketCreated;

public class TicketCreatedAssigneeReplacementTemplate : ATicketCreatedTemplate
{
    public TicketCreatedAssigneeReplacementTemplate(IEmailDbContext emailDbContext, MessageIdGenerator messageIdGenerator) : base(emailDbContext, messageIdGenerator)
    { }

    protected override User Receiver { get => Input.Assignee.OngoingAbsence.ReplacementUser; }
}
