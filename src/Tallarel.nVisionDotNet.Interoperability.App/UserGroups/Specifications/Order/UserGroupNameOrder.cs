/*
 * Supplies the Name key selector for sorting user groups; the direction flag, ascending by
 * default, goes to the AOrder base. UserGroupSpecification also uses this as its fallback
 * ordering.
 */
using Tallarel.nVisionDotNet.Common.App.Repositories.Order;
using Tallarel.nVisionDotNet.Interoperability.Domain.Users;
using System;
using System.Linq.Expressions;

namespace Tallarel.nVisionDotNet.Interoperability.App.UserGroups.Specifications.Order
{
    public class UserGroupNameOrder : AOrder<UserGroup, string>
    {
        public UserGroupNameOrder(bool asc = true) : base(asc)
        {
        }

        public override Expression<Func<UserGroup, string>> OrderFunc
        {
            get { return (x) => x.Name; }
        }
    }
}
