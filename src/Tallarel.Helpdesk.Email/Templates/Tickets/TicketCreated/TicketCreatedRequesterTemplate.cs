/*
 * Ticket-created email addressed to the requester. It matches
 * TicketCreatedViaEmailRequesterTemplate in receiver and stamp, and differs from it only as a
 * separate class.
 */
using Tallarel.Core.Domain.Model.Utils.Email;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Email.TemplateProcessors;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;

namespace Tallarel.Helpdesk.Email.Templates.Tickets.TicketCreated;

public class TicketCreatedRequesterTemplate : ATicketCreatedTemplate
{
    public TicketCreatedRequesterTemplate(IEmailDbContext emailDbContext, MessageIdGenerator messageIdGenerator) : base(emailDbContext, messageIdGenerator)
    { }

    protected override User Receiver { get => Input.Requester; }
}
