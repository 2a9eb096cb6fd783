using Tallarel.BusinessView.DomainModel.Users;

using System.Data.Entity;



namespace Tallarel.BusinessView.Domain.Interface.Users
{
    /// <summary>
    /// Database context with local users
    /// </summary>
    public interface ILocalUserContext
    {
        /// <summary>
        /// DbSet of <see cref="UserGroup"/>
        /// </summary>
        DbSet<UserGroup> UserGroups { get; }

        /// <summary>
        /// DbSet of <see cref="User"/>
        /// </summary>
        DbSet<User> Users { get; }
    }
}
