/*
 * Maps ApplicationPattern with an identity Id and required ProductName, OriginalFileName and
 * Company. It adds a unique index over those three and an optional CategoryPattern reference.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Tallarel.BusinessView.DomainModel.Pattern;

namespace Tallarel.BusinessView.DataContext.Configurations
{
    public class ApplicationPatternConfiguration : EntityTypeConfiguration<ApplicationPattern>
    {
        public ApplicationPatternConfiguration()
        {
            Property(app => app.Id).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            
            Property(app => app.ProductName).IsRequired();
            Property(app => app.OriginalFileName).IsRequired();
            Property(app => app.Company).IsRequired();

            //Nastaviti indekse
            HasIndex(app => new {app.OriginalFileName, app.ProductName, app.Company}).IsUnique()
                .HasName("IDX_ApplicationPattern_OriginalFileName_ProductName_Company");

            // CategoryPatternId may be null, and CategoryPattern exposes no collection of the
            // patterns that point to it.
            HasOptional(app => app.CategoryPattern)
                .WithMany()
                .HasForeignKey(app => app.CategoryPatternId);
        }
    }
}
