/*
 * Maps RawWebsiteActivitySuspended. It has an identity key and marks the user, start, length and
 * host as required. It also points the linked application activity at a renamed column and indexes
 * that column.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Tallarel.BusinessView.DomainModel.Websites;

namespace Tallarel.BusinessView.DataContext.Configurations
{
    public class RawWebsiteActivitySuspendedConfiguration : EntityTypeConfiguration<RawWebsiteActivitySuspended>
    {
        public RawWebsiteActivitySuspendedConfiguration()
        {
            Property(actWeb => actWeb.Id).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(actWeb => actWeb.UserId).IsRequired();
            Property(actWeb => actWeb.StartOf).IsRequired();
            Property(actWeb => actWeb.Length).IsRequired();
            // Title gets no IsRequired call, so its nullability follows Entity Framework's
            // conventions.
            Property(actWeb => actWeb.Title);
            Property(actWeb => actWeb.Host).IsRequired();
            // The property is stored in a column named ApplicationActivityId, so SQL against this
            // table must use that name.
            Property(actWeb => actWeb.LinkedApplicationActivityId).IsRequired().HasColumnName("ApplicationActivityId");
            // The index is built on the renamed ApplicationActivityId column.
            HasIndex(actWeb => actWeb.LinkedApplicationActivityId);
        }
    }
}
