/*
 * Exposes the user and user group entity sets of an Entity Framework context.
 */
namespace Tallarel.SecurityDashboard.Domain.Interface.Users
{
    using System.Data.Entity;
    using DomainModel.Users;

    public interface ILocalUserContext
    {
        DbSet<User> Users { get; }

        IDbSet<UserGroup> UserGroups { get; }
    }
}
