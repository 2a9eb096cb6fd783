/*
 * Maps RawApplicationActivity with an identity Id and required UserId, StartOf and Length. Title,
 * OriginalFileName, ProductName and Company are mapped with default settings.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Tallarel.BusinessView.DomainModel.Applications;

namespace Tallarel.BusinessView.DataContext.Configurations
{
    public class ApplicationRawTimelineConfiguration : EntityTypeConfiguration<RawApplicationActivity>
    {
        public ApplicationRawTimelineConfiguration()
        {
            Property(actApp => actApp.Id).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(actApp => actApp.UserId).IsRequired();
            Property(actApp => actApp.StartOf).IsRequired();
            Property(actApp => actApp.Length).IsRequired();
            // These four get no IsRequired call, so their nullability follows Entity Framework's
            // convention for each property's type.
            Property(actApp => actApp.Title);
            Property(actApp => actApp.OriginalFileName);
            Property(actApp => actApp.ProductName);
            Property(actApp => actApp.Company);
        }
    }
}
