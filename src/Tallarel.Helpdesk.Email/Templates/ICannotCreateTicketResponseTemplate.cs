/*
 * Produces an auto-reply message from an incoming email's template data.
 */
using Tallarel.Helpdesk.DomainCore.Email.Message;

namespace Tallarel.Helpdesk.Email.Templates
{
    public interface ICannotCreateTicketResponseTemplate
    {
        OutgoingEmailMessage Produce(CannotCreateTicketResponseTemplate.TemplateData input);
    }
}
