/*
 * Contract that exposes the current domain User as a read-only property.
 */
using Tallarel.Helpdesk.DomainModel.Users;
namespace Tallarel.Helpdesk.Application
{
    public interface ICurrentUserContext
    {
        User CurrentUser { get; }
    }
}
