/*
 * Ticket-created email addressed to the ticket's assignee. Its stamp and thread references are
 * inherited from ATicketCreatedTemplate and ATicketTemplate.
 */
using Tallarel.Core.Domain.Model.Utils.Email;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Email.TemplateProcessors;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;

namespace Tallarel.Helpdesk.Email.Templates.Tickets.TicketCreated;

public class TicketCreatedAssigneeTemplate : ATicketCreatedTemplate
{
    public TicketCreatedAssigneeTemplate(IEmailDbContext emailDbContext, MessageIdGenerator messageIdGenerator) : base(emailDbContext, messageIdGenerator)
    { }
    
    protected override User Receiver { get => Input.Assignee; }
}
