/*
 * Configures how Application is stored: an identity key, four required name columns, an optional
 * IconHash, and a unique index over file name, product and company. It also sets an optional
 * Category link with its own index and two required-parent collections, Exceptions and
 * Descriptions.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Tallarel.BusinessView.DomainModel.Applications;

namespace Tallarel.BusinessView.DataContext.Configurations
{
    using Application = Tallarel.BusinessView.DomainModel.Applications.Application;
    public class ApplicationConfiguration : EntityTypeConfiguration<Application>
    {
        public ApplicationConfiguration()
        {
            Property(app => app.Id).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            
            // IsRequired makes these columns NOT NULL, so an Application cannot be saved while any
            // of them is null.
            Property(app => app.FriendlyName).IsRequired();
            Property(app => app.ProductName).IsRequired();
            Property(app => app.OriginalFileName).IsRequired();
            Property(app => app.Company).IsRequired();
            Property(app => app.IconHash).IsOptional();

            //Nastaviti indekse
            HasIndex(app => new { app.OriginalFileName, app.ProductName, app.Company }).IsUnique()
                .HasName("IDX_Application_OriginalFileName_ProductName_Company");

            // CategoryId may be null, and Category keeps no collection of its applications.
            HasOptional(x => x.Category)
                .WithMany()
                .HasForeignKey(x => x.CategoryId);

	        HasIndex(app => app.CategoryId).HasName("IDX_Application_CategoryId");

            // Each exception and description must carry an ApplicationId, so none can exist
            // without its Application.
            HasMany(x => x.Exceptions)
                .WithRequired(x => x.Application)
                .HasForeignKey(x => x.ApplicationId);

            HasMany(x => x.Descriptions)
                .WithRequired(x => x.Application)
                .HasForeignKey(x => x.ApplicationId);
        }
    }
}
