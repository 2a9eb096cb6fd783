/*
 * Records where a change came from: an origin type, and optionally a user, an automation run and a
 * ticket assignment. An explicit conversion rebuilds an Origin from an OriginSnapshot.
 */
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel
{
    using System;
    using Tallarel.Core.Domain.Model.Domain;
    using Tallarel.Helpdesk.DomainModel.TicketAssignments;
    using Tallarel.Helpdesk.DomainModel.DomainEvents;

    public class Origin : IOrigin<User>
    {
        public Origin(OriginType type) {
            Type = type;
        }

        public Guid? AutomationRunId { get; set; }

        public TicketAssignment TicketAssignment { get; internal set; }

        public OriginType Type { get; private set; }

        public User User { get; set; }

        /// <summary>
        /// A null snapshot converts to null. The user is rebuilt as a new User that carries only Id
        /// and UserRoleHd, and TicketAssignment is not carried over, so it stays null.
        /// </summary>
        public static explicit operator Origin(OriginSnapshot snapshot)
        {
            if (snapshot == null)
            {
                return null;
            }

            var userOrigin = new Origin(snapshot.Type)
            {
                AutomationRunId = snapshot.AutomationRunId,
                User = snapshot.User == null ? null : new User { Id = snapshot.User.Id, UserRoleHd = snapshot.User.UserRoleHd }
            };

            return userOrigin;
        }
    }
}
