using Tallarel.Helpdesk.DomainCore.OriginContext;

namespace Tallarel.Helpdesk.Users
{
    /// <summary>
    /// Records the signed-in user as the origin of the current request.
    /// </summary>
    public class UserContextProvider
    {
        private readonly IOriginContext _originContext;

        public UserContextProvider(IOriginContext originContext)
        {
            _originContext = originContext;
        }

        /// <summary>
        /// Replaces any earlier origin with a User origin for this user.
        /// </summary>
        public void SetOriginContext(int userId)
        {
            _originContext.Origin = new Origin(OriginType.User)
            {
                UserId = userId
            };
        }
    }
}
