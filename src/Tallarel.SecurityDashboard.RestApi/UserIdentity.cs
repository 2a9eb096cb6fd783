/*
 * Wraps a signed-in User and the token that authenticated it. Claims and UserName are derived from
 * the User.
 */
using System.Collections.Generic;
using Tallarel.SecurityDashboard.DomainModel.Users;
using Tallarel.nVision.Web.RestApi;
using Tallarel.SecurityDashboard.Cryptography;
using Tallarel.SecurityDashboard.Domain.Interface.Users;

namespace Tallarel.SecurityDashboard.RestApi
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
		/// A single claim is built on each read from the user's current UserRoleSd as text, so it
		/// follows any role change on User.
		/// </summary>
		public IEnumerable<string> Claims => new[] { User.UserRoleSd.ToString() };

		public User User { get; private set; }

		public string UserName => User.FullName;
	}
}
