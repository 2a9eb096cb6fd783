/*
 * Maps WebsiteActivityException with a required Website link through WebsiteId. That link does not
 * cascade on delete, and WebsiteId is indexed.
 */
using System.Data.Entity.ModelConfiguration;
using Tallarel.BusinessView.DomainModel.ActivityExceptions;

namespace Tallarel.BusinessView.DataContext.Configurations
{
    public class WebsitesActivityExceptionConfiguration : EntityTypeConfiguration<WebsiteActivityException>
    {
        public WebsitesActivityExceptionConfiguration()
        {
            // With cascade off, deleting a Website fails while exceptions still reference it.
            HasRequired(exc => exc.Website).WithMany().HasForeignKey(exc => exc.WebsiteId).WillCascadeOnDelete(false);
            HasIndex(app => app.WebsiteId).HasName("IDX_ActivityException_WebsiteId");
        }
    }
}
