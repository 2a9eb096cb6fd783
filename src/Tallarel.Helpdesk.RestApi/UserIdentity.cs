/*
 * Wraps an authenticated helpdesk User and its token as an IUserIdentity. The claims, the user
 * name and the admin-or-agent check are read from the wrapped user on each call.
 */
using System.Collections.Generic;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.nVision.Web.RestApi;

namespace Tallarel.Helpdesk.RestApi
{
    public class UserIdentity : IUserIdentity
    {
        public UserIdentity(User user, string authenticationToken)
        {
            User = user;
            AuthenticationToken = authenticationToken;
        }

        public string AuthenticationToken { get; set; }

        public IEnumerable<string> Claims
        {
            // A single claim holding the role's enum name, for example "Agent" for
            // UserRoleHd.Agent.
            get { return new[] {User.UserRoleHd.ToString()}; }
        }

        public User User { get; private set; }

        public string UserName
        {
            get { return User.FullName; }
        }

        public bool IsUserAdminOrAgent()
        {
            return User.UserRoleHd == UserRoleHd.Admin ||
                   User.UserRoleHd == UserRoleHd.Agent;
        }
    }
}
