/*
 * Maps UserWebsiteActivityUnit with an identity key and required user, unit start, titles and
 * duration. It has a required Website and an optional Application, neither cascading on delete. A
 * unique composite index allows one row per website, user, unit start and application. The class
 * has no access modifier, so it is internal to this assembly.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Tallarel.BusinessView.DomainModel.Websites;

namespace Tallarel.BusinessView.DataContext.Configurations
{
    class WebsiteUnitTimelineConfiguration : EntityTypeConfiguration<UserWebsiteActivityUnit>
    {
        public WebsiteUnitTimelineConfiguration()
        {
            Property(webUnit => webUnit.Id).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(webUnit => webUnit.UserId).IsRequired();
            Property(webUnit => webUnit.StartOfUnit).IsRequired();
            Property(webUnit => webUnit.Titles).IsRequired();

            // Cascade is off, so a Website that still has units cannot be deleted until those
            // units are removed.
            HasRequired(appUnit => appUnit.Website).WithMany().HasForeignKey(a => a.Website_Id).WillCascadeOnDelete(false);
            Property(webUnit => webUnit.Duration).IsRequired();

            HasOptional(appUnit => appUnit.Application).WithMany().HasForeignKey(a => a.Application_Id).WillCascadeOnDelete(false);
            // Inserting a duplicate of an existing website, user, unit start and application
            // combination fails at the database.
            HasIndex(
                webUnit => new
                {
                    webUnit.Website_Id,
                    webUnit.UserId,
                    webUnit.StartOfUnit,
                    webUnit.Application_Id
                }).IsUnique().HasName("IDX_UserWebsiteActivityUnit_WebsiteId_UserId_StartOfUnit_Application_Id");
        }
    }
}
