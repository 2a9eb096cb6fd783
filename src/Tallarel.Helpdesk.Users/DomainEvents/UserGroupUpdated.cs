/*
 * Domain event naming a changed user group by id. Unlike most sibling events, its id property has
 * a public setter.
 */
using Tallarel.HelpDesk.Domain.Model.EventBus;

namespace Tallarel.Helpdesk.Users.DomainEvents
{
    public class UserGroupUpdated : IDomainEvent
    {
        public UserGroupUpdated(int userGroupId)
        {
            UserGroupId = userGroupId;
        }

        public int UserGroupId { get; set; }
    }
}
