using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;
using Tallarel.Helpdesk.Email.TemplateProcessors;
using Tallarel.Helpdesk.DomainModel.Email;

namespace Tallarel.Helpdesk.Email.Templates.Tickets.TicketCreated
{
}
