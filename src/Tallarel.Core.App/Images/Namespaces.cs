// Namespaces that the service's files import without using any type from them; declared here so
// that those using lines resolve.
namespace Tallarel.Core.App.Images
{
}

namespace Tallarel.Core.App.Wcf
{
}

namespace Tallarel.Core.App.Wcf.Services
{
}
