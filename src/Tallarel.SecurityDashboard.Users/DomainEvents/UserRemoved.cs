/*
 * Domain event carrying the id of a removed user and the Origin of the removal. Private setters
 * leave the constructor as the only way to set them.
 */
using Tallarel.SecurityDashboard.DomainModel;

namespace Tallarel.SecurityDashboard.Users.DomainEvents
{
    public class UserRemoved : DomainModel.DomainEvents.IDomainEvent
    {
        public UserRemoved(int userId, Origin origin)
        {
            UserId = userId;
            Origin = origin;
        }

        public Origin Origin { get; private set; }
        public int UserId { get; private set; }
    }
}
