/*
 * Converts an Origin to and from a flat snapshot that keeps the automation run id, ticket
 * assignment id, origin type and a UserOrigin holding only the user's Id and role. Both implicit
 * operators map null to null.
 */
using System;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.DomainEvents
{
    public class UserOrigin
    {
        public UserOrigin()
        {
        }

        /// <summary>
        /// Reads user.Id directly, so a null user would throw; OriginSnapshot calls this only when
        /// origin.User is not null.
        /// </summary>
        public UserOrigin(User user)
        {
            Id = user.Id;
            UserRoleHd = user.UserRoleHd;
        }

        public int Id { get; set; }
        public UserRoleHd UserRoleHd { get; set; }
    }


    public class OriginSnapshot
    {
        protected OriginSnapshot()
        {
        }

        /// <summary>
        /// Keeps TicketAssignment only as its Id and the user only as Id and UserRoleHd, so no
        /// other user data is carried into the snapshot.
        /// </summary>
        private OriginSnapshot(Origin origin)
        {
            AutomationRunId = origin.AutomationRunId;
            TicketAssignmentId = origin.TicketAssignment?.Id;
            Type = origin.Type;
            User = origin.User != null ? new UserOrigin(origin.User) : null;
        }

        public Guid? AutomationRunId { get; protected set; }

        public Guid? TicketAssignmentId { get; protected set; }

        public OriginType Type { get; set; }

        public UserOrigin User { get; protected set; }

        public static implicit operator OriginSnapshot(Origin origin)
        {
            return origin != null ? new OriginSnapshot(origin) : null;
        }

        /// <summary>
        /// Rebuilds an Origin from Type and AutomationRunId and, when a UserOrigin is present,
        /// attaches a new User holding only its Id and UserRoleHd.
        /// </summary>
        public static implicit operator Origin(OriginSnapshot snapshot)
        {
            if (snapshot == null) return null;

            var origin = new Origin(snapshot.Type) { AutomationRunId = snapshot.AutomationRunId };
            origin.User = snapshot.User == null ? null : new User()
            {
                Id = snapshot.User.Id,
                UserRoleHd = snapshot.User.UserRoleHd
            };

            return origin;
        }
    }
}
