/*
 * Maps Website with an identity key. FriendlyName and Host are required, and Host must be unique.
 * The optional category keeps a CategoryId index, and the Exceptions collection is tied to its
 * website through WebsiteId.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.Infrastructure.Annotations;
using System.Data.Entity.ModelConfiguration;
using Tallarel.BusinessView.DomainModel.Websites;

namespace Tallarel.BusinessView.DataContext.Configurations
{
    public class WebsiteConfiguration : EntityTypeConfiguration<Website>
    {
        public WebsiteConfiguration()
        {
            Property(website => website.Id).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            Property(website => website.FriendlyName)
                .IsRequired();

            Property(website => website.IconHash)
                .IsOptional();

            // The unique index IDX_WebSite_Host makes the database reject a second Website row
            // with the same Host.
            Property(website => website.Host)
                .IsRequired()
                .HasColumnAnnotation(
                    "Index",
                    new IndexAnnotation(
                        new IndexAttribute("IDX_WebSite_Host") { IsUnique = true }));

            // Category is optional and has no back-collection on the category side. CategoryId
            // holds the foreign key.
            HasOptional(website => website.Category).WithMany().HasForeignKey(website => website.CategoryId);
            HasIndex(website => website.CategoryId).HasName("IDX_WebSite_CategoryId");

            // Each exception must belong to a website. Its WebsiteId column links it to the
            // Website whose Exceptions collection holds it.
            HasMany(x => x.Exceptions).WithRequired(x => x.Website).HasForeignKey(x => x.WebsiteId);
        }
    }
}
