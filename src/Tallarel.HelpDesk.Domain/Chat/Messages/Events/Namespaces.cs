// Namespaces that the service's files import without using any type from them; declared here so
// that those using lines resolve.
namespace Tallarel.HelpDesk.Domain.Chat.Messages.Events
{
}

namespace Tallarel.HelpDesk.Domain.Chat.Rooms
{
}

namespace Tallarel.HelpDesk.Domain.DomainEvents.FileStreams
{
}

namespace Tallarel.HelpDesk.Domain.DomainEvents.TicketHistories
{
}

namespace Tallarel.HelpDesk.Domain.Interface.Tickets.Threads
{
}

namespace Tallarel.HelpDesk.Domain.Model.AttachmentsSearch
{
}

namespace Tallarel.HelpDesk.Domain.Model.Auth.Rest
{
}

namespace Tallarel.HelpDesk.Domain.Model.Departments.Rest
{
}

namespace Tallarel.HelpDesk.Domain.Model.Helpers.Auth
{
}

namespace Tallarel.HelpDesk.Domain.Model.Helpers.Navigation
{
}

namespace Tallarel.HelpDesk.Domain.Model.Helpers.Services
{
}

namespace Tallarel.HelpDesk.Domain.Model.OriginContext
{
}

namespace Tallarel.HelpDesk.Domain.Model.TicketMetrics
{
}

namespace Tallarel.HelpDesk.Domain.Model.TicketsWorkflow.Rest
{
}

namespace Tallarel.HelpDesk.Domain.Query.TyeValue.Utils
{
}

namespace Tallarel.HelpDesk.Domain.Reports
{
}

namespace Tallarel.HelpDesk.Domain.Requests
{
}

namespace Tallarel.HelpDesk.Domain.Response
{
}

namespace Tallarel.HelpDesk.Domain.Service.CustomFiltering
{
}

namespace Tallarel.HelpDesk.Domain.Users
{
}
