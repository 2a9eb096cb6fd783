/*
 * Exposes the Entity Framework sets of users and user groups.
 */
using Tallarel.Helpdesk.DomainModel.Users;
using System.Data.Entity;

namespace Tallarel.HelpDesk.Domain.Interface.Users
{
    public interface ILocalUserContext
    {
        IDbSet<UserGroup> UserGroups { get; }
        IDbSet<User> Users { get; }
    }
}
