// Namespaces that the service's files import without using any type from them; declared here so
// that those using lines resolve.
namespace Tallarel.Helpdesk.DomainModel.Automations.Exceptions
{
}

namespace Tallarel.Helpdesk.DomainModel.Availabilities
{
}

namespace Tallarel.Helpdesk.DomainModel.Categories
{
}

namespace Tallarel.Helpdesk.DomainModel.CmdbFieldMapping
{
}

namespace Tallarel.Helpdesk.DomainModel.CustomFieldForms.EmbeddableFields
{
}

namespace Tallarel.Helpdesk.DomainModel.CustomFiltering.Exceptions
{
}

namespace Tallarel.Helpdesk.DomainModel.DevicesAndDepartments.Extensions
{
}

namespace Tallarel.Helpdesk.DomainModel.EmailComparison
{
}

namespace Tallarel.Helpdesk.DomainModel.Errors
{
}

namespace Tallarel.Helpdesk.DomainModel.Files.DomainEvents
{
}

namespace Tallarel.Helpdesk.DomainModel.FixedAssets
{
}

namespace Tallarel.Helpdesk.DomainModel.Helpers
{
}

namespace Tallarel.Helpdesk.DomainModel.Macros
{
}

namespace Tallarel.Helpdesk.DomainModel.Metrics
{
}

namespace Tallarel.Helpdesk.DomainModel.Origins
{
}

namespace Tallarel.Helpdesk.DomainModel.Permissions
{
}

namespace Tallarel.Helpdesk.DomainModel.Priorities
{
}

namespace Tallarel.Helpdesk.DomainModel.Resources.Tickets
{
}

namespace Tallarel.Helpdesk.DomainModel.ServerActionModel
{
}

namespace Tallarel.Helpdesk.DomainModel.Settings
{
}

namespace Tallarel.Helpdesk.DomainModel.SpamFilters
{
}

namespace Tallarel.Helpdesk.DomainModel.Templates.email
{
}

namespace Tallarel.Helpdesk.DomainModel.TicketsAutoAssignment
{
}

namespace Tallarel.Helpdesk.DomainModel.TicketsScanning
{
}

namespace Tallarel.Helpdesk.DomainModel.Translations
{
}

namespace Tallarel.Helpdesk.DomainModel.UserSettings
{
}

namespace Tallarel.Helpdesk.DomainModel.Users.Repositories
{
}

namespace Tallarel.Helpdesk.DomainModel.Users.TicketWatchers
{
}
