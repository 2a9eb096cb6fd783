/*
 * Maps ActivityException for Entity Framework 6. Id is the key, each exception must reference a
 * Group through GroupId, and GroupId gets a named, non-unique index.
 */
using System.Data.Entity.ModelConfiguration;
using Tallarel.BusinessView.DomainModel.ActivityExceptions;
using Tallarel.BusinessView.DomainModel.Users;

namespace Tallarel.BusinessView.DataContext.Configurations
{
    public class ActivityExceptionConfiguration : EntityTypeConfiguration<ActivityException>
    {
        public ActivityExceptionConfiguration()
        {
            HasKey(exc => exc.Id);

            // With cascade delete off, the database rejects deleting a group that still has
            // exceptions pointing at it.
            HasRequired(exc => exc.Group)
                .WithMany()
                .HasForeignKey(exc => exc.GroupId)
                .WillCascadeOnDelete(false);

            HasIndex(app => app.GroupId).HasName("IDX_ActivityException_GroupId");
        }
    }
}
