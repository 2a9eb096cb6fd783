/*
 * Carries the resolved user and session token for a request, exposing the user's full name and
 * role as the identity the REST framework reads.
 */
using Tallarel.BusinessView.DomainModel.Users;
using Tallarel.nVision.Web.RestApi;
using System.Collections.Generic;

namespace Tallarel.BusinessView.RestApi
{
    public class UserIdentity : IUserIdentity
    {
        public UserIdentity(User user, string authenticationToken)
        {
            User = user;
            AuthenticationToken = authenticationToken;
        }

        public string AuthenticationToken { get; set; }

        /// <summary>
        /// Yields exactly one claim, the role's enum name, built anew on each read.
        /// </summary>
        public IEnumerable<string> Claims => new[] { User.UserRoleBv.ToString() };

        public User User { get; private set; }

        public string UserName => User.FullName;
    }
}
