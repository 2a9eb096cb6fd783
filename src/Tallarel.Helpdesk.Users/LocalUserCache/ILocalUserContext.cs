/*
 * Exposes an Entity Framework IDbSet of User entities for local storage.
 */
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.Users.LocalUserCache
{
  using System.Data.Entity;

  public interface ILocalUserContext
  {
    IDbSet<User> Users { get; }
  }
}
