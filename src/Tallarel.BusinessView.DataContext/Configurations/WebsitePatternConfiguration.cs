/*
 * Maps WebsitePattern with an identity key. Host is required and unique, and the optional
 * CategoryPattern link is stored in CategoryPatternId.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.Infrastructure.Annotations;
using System.Data.Entity.ModelConfiguration;
using Tallarel.BusinessView.DomainModel.Pattern;

namespace Tallarel.BusinessView.DataContext.Configurations
{
    public class WebsitePatternConfiguration : EntityTypeConfiguration<WebsitePattern>
    {
        public WebsitePatternConfiguration()
        {
            Property(website => website.Id).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // IDX_WebSitePattern_Host allows at most one pattern per Host value.
            Property(website => website.Host)
                .IsRequired()
                .HasColumnAnnotation(
                    "Index",
                    new IndexAnnotation(
                        new IndexAttribute("IDX_WebSitePattern_Host") { IsUnique = true }));

            // The pattern may have no category pattern. There is no back-collection on the
            // category pattern side.
            HasOptional(app => app.CategoryPattern).WithMany().HasForeignKey(app => app.CategoryPatternId);
        }
    }
}
