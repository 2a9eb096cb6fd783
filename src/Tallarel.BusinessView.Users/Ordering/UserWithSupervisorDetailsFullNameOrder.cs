/*
 * Orders UserWithSupervisorDetails rows by display name, ascending by default.
 */
using System;
using System.Linq.Expressions;
using Tallarel.BusinessView.Domain.Model.Users;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.Users.Ordering
{
    public class UserWithSupervisorDetailsFullNameOrder : AOrder<UserWithSupervisorDetails, string>
    {
        public UserWithSupervisorDetailsFullNameOrder( bool asc = true )
            : base( asc )
        { }


        public override Expression<Func<UserWithSupervisorDetails, string>> OrderFunc
        {
            // A row whose FullName is the empty string sorts by its UserName instead, so it lands
            // among the names rather than grouped at one end.
            get { return user => user.FullName != "" ? user.FullName : user.UserName; }
        }
    }
}
