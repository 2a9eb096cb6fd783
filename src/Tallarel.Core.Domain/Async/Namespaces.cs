// Namespaces that the service's files import without using any type from them; declared here so
// that those using lines resolve.
namespace Tallarel.Core.Domain.Async
{
}

namespace Tallarel.Core.Domain.Data
{
}

namespace Tallarel.Core.Domain.DomainEvents
{
}

namespace Tallarel.Core.Domain.Entity.Dashboards
{
}

namespace Tallarel.Core.Domain.Filtering.Rest
{
}

namespace Tallarel.Core.Domain.Generators
{
}

namespace Tallarel.Core.Domain.Interface.Notification
{
}

namespace Tallarel.Core.Domain.Interface.Process
{
}

namespace Tallarel.Core.Domain.Interface.Repository
{
}

namespace Tallarel.Core.Domain.Interface.SignalR
{
}

namespace Tallarel.Core.Domain.Mapping
{
}

namespace Tallarel.Core.Domain.Model.Articles.Helpdesk
{
}

namespace Tallarel.Core.Domain.Model.AttributeManagement.Entities.Definitions
{
}

namespace Tallarel.Core.Domain.Model.Dashboard
{
}

namespace Tallarel.Core.Domain.Model.Domain
{
}

namespace Tallarel.Core.Domain.Model.RequestContext
{
}

namespace Tallarel.Core.Domain.Model.Rest.Paging
{
}

namespace Tallarel.Core.Domain.Model.Utils.Settings.Diagnostics
{
}

namespace Tallarel.Core.Domain.Model.Utils.Settings.Email
{
}

namespace Tallarel.Core.Domain.Model.Utils.Settings.Http
{
}

namespace Tallarel.Core.Domain.Model.Utils.Settings.Port
{
}

namespace Tallarel.Core.Domain.Model.Utils.Settings.Service
{
}

namespace Tallarel.Core.Domain.Repository
{
}

namespace Tallarel.Core.Domain.Secure
{
}

namespace Tallarel.Core.Domain.Tags
{
}

namespace Tallarel.Core.Domain.Utils.Converters
{
}

namespace Tallarel.Core.Domain.ValueObject
{
}
