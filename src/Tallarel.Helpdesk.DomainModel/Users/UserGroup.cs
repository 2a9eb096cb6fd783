/*
 * Defines a user group entity with a soft-delete flag, an Active Directory import flag and a
 * description. MemberOf lets a group belong to other groups. The group also holds the restricted
 * article and ticket categories it is linked to and the requester-group assignment conditions that
 * involve it.
 */
using Tallarel.Helpdesk.DomainModel.TicketAssignmentCondition;
using Tallarel.nVision.Web.DomainCore;
using System.Collections.Generic;

namespace Tallarel.Helpdesk.DomainModel.Users
{
    public class UserGroup : IEntity<int>
    {
        public bool Deleted { get; set; }

        public string Description { get; set; }

        public int Id { get; set; }

        public bool IsImportedFromActiveDirectory { get; set; }

        public virtual ICollection<UserGroup> MemberOf { get; set; }

        public string Name { get; set; }

        public virtual ICollection<RequesterUserGroupsTicketAssignmentCondition> TicketAssignmentConditions { get; set; }

        /// <summary>
        /// The article and ticket category lists are separate collections and are maintained
        /// independently.
        /// </summary>
        public virtual ICollection<Category> VisibleRestrictedArticleCategories { get; set; }

        public virtual ICollection<Category> VisibleRestrictedTicketCategories { get; set; }
    }
}
