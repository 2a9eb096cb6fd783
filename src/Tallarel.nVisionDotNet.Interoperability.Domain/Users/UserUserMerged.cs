/*
 * Records that a user has another user merged into it. The internal constructor copies user.Id
 * into UserId, while the public parameterless constructor leaves every property at its default.
 */
using Tallarel.nVisionDotNet.Common.Domain.Aggregates;
namespace Tallarel.nVisionDotNet.Interoperability.Domain.Users
{
    public class UserUserMerged
    {
        internal UserUserMerged(User user, int userMergedId)
        {
            User = user;
            UserId = user.Id;
            UserMergedId = userMergedId;
        }

        #region EF constructors
        public UserUserMerged()
        {
        }
        #endregion





        public int UserId { get; private set; }

        public int UserMergedId { get; private set; }

        public User User { get; private set; }
    }
}
