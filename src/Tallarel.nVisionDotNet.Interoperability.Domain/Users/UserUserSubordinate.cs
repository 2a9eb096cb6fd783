/*
 * Pairs a user id with a subordinate id; the only constructor is private, so outside code cannot
 * create instances directly.
 */
using Tallarel.nVisionDotNet.Common.Domain.Aggregates;

namespace Tallarel.nVisionDotNet.Interoperability.Domain.Users
{
    public class UserUserSubordinate
    {
        #region EF constructors
        private UserUserSubordinate() { }
        #endregion

        public int SubordinateId { get; set; }

        public int UserId { get; set; }
    }
}
