/*
 * Maps UserRemovedFromUserGroupOrigin's two optional one-way references, FromUserGroup and
 * UserRemoved, each with cascade on delete.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents.TicketMetricEventOrigins;

namespace Tallarel.Helpdesk.DataContext.Configurations.ServiceLevelAgreements
{
    public class UserRemovedFromUserGroupOriginConfiguration : EntityTypeConfiguration<UserRemovedFromUserGroupOrigin>
    {
        public UserRemovedFromUserGroupOriginConfiguration()
        {
            HasOptional(e => e.FromUserGroup)
                .WithMany()
                .WillCascadeOnDelete(true);

            // Both links cascade, so deleting either the user group or the removed user deletes
            // the origin row, while an origin can still be saved with either one left empty.
            HasOptional(e => e.UserRemoved)
                .WithMany()
                .WillCascadeOnDelete(true);
        }
    }
}
