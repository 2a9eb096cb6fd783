// Namespaces that the service's files import without using any type from them; declared here so
// that those using lines resolve.
namespace Tallarel.Core.DomainService.Services
{
}
