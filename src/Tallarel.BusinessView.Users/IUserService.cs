/*
 * Read access to users: a lookup by id, a TryGetUser variant with a bool result and an out value,
 * and IQueryable overloads with optional filters and ordering.
 */
using System.Collections.Generic;
using Tallarel.BusinessView.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore;
using System.Linq;
using System;

namespace Tallarel.BusinessView.Users
{
    public interface IUserService
    {
        User Get(int id);

        IQueryable<User> GetUsers(IEnumerable<IFilter<User>> filters, IOrder<User> ordering);

        IQueryable<User> GetUsers();

        IQueryable<User> GetUsers(IEnumerable<IFilter<User>> filters);

        Boolean TryGetUser(int id, out User user);
    }
}
