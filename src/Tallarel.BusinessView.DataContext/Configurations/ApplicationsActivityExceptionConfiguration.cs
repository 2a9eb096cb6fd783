/*
 * Makes each ApplicationActivityException require an Application via ApplicationId, without
 * cascade delete, and indexes ApplicationId.
 */
using System.Data.Entity.ModelConfiguration;
using Tallarel.BusinessView.DomainModel.ActivityExceptions;

namespace Tallarel.BusinessView.DataContext.Configurations
{
    public class ApplicationsActivityExceptionConfiguration : EntityTypeConfiguration<ApplicationActivityException>
    {
        public ApplicationsActivityExceptionConfiguration()
        {
            HasRequired(exc => exc.Application)
                .WithMany()
                .HasForeignKey(exc => exc.ApplicationId)
                .WillCascadeOnDelete(false);

            // The index is not unique, so any number of exceptions may share one ApplicationId.
            HasIndex(app => app.ApplicationId).HasName("IDX_ActivityException_ApplicationId");
        }
    }
}
