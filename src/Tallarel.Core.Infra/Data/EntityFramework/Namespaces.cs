// Namespaces that the service's files import without using any type from them; declared here so
// that those using lines resolve.
namespace Tallarel.Core.Infra.Data.EntityFramework
{
}

namespace Tallarel.Core.Infra.EventBus.Commands
{
}

namespace Tallarel.Core.Infra.EventBus.Decorators
{
}

namespace Tallarel.Core.Infra.EventBus.Decorators.Validation
{
}

namespace Tallarel.Core.Infra.Schedule
{
}

namespace Tallarel.Core.Infra.Schedule.Decorators
{
}

namespace Tallarel.Core.Infra.Schedule.Decorators.Validation
{
}

namespace Tallarel.Core.Infra.Schedule.Registration
{
}

namespace Tallarel.Core.Infra.Services.RemoteControl.Session.Registration
{
}
