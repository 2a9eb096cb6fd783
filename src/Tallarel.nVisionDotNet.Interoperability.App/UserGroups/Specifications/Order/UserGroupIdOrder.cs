/*
 * Supplies the Id key selector for sorting user groups; the direction flag, ascending by default,
 * is passed to the AOrder base class.
 */
using Tallarel.nVisionDotNet.Common.App.Repositories.Order;
using Tallarel.nVisionDotNet.Interoperability.Domain.Users;
using System;
using System.Linq.Expressions;

namespace Tallarel.nVisionDotNet.Interoperability.App.UserGroups.Specifications.Order
{
    public class UserGroupIdOrder : AOrder<UserGroup, int>
    {
        public UserGroupIdOrder(bool asc = true) : base(asc)
        {
        }

        public override Expression<Func<UserGroup, int>> OrderFunc
        {
            get { return (x) => x.Id; }
        }
    }
}
