/*
 * Maps UserDailyWebsiteActivity, a per-day summary row. The user, unit start, first and last
 * activity and duration are required. It has a required Website and an optional Application, and
 * neither relationship cascades on delete. A unique composite index allows only one row per
 * website, user, day start and application.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.Infrastructure.Annotations;
using System.Data.Entity.ModelConfiguration;
using Tallarel.BusinessView.DomainModel.Applications;
using Tallarel.BusinessView.DomainModel.Websites;

namespace Tallarel.BusinessView.DataContext.Configurations
{
    public class WebsiteDailyActivityConfiguration : EntityTypeConfiguration<UserDailyWebsiteActivity>
    {
        public WebsiteDailyActivityConfiguration()
        {
            Property(webUnit => webUnit.Id).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(webUnit => webUnit.UserId).IsRequired();
            Property(webUnit => webUnit.StartOfUnit).IsRequired();
            Property(appUnit => appUnit.FirstActivity).IsRequired();
            Property(appUnit => appUnit.LastActivity).IsRequired();

            // With cascade off, deleting a Website does not remove its daily rows. The database
            // refuses that delete while rows still point at the website.
            HasRequired(appUnit => appUnit.Website).WithMany().HasForeignKey(a => a.Website_Id).WillCascadeOnDelete(false);
            Property(webUnit => webUnit.Duration).IsRequired();

            HasOptional(appUnit => appUnit.Application).WithMany().HasForeignKey(a => a.Application_Id).WillCascadeOnDelete(false);
            // Example: a second row with the same Website_Id, UserId, StartOfUnit and
            // Application_Id as an existing one fails on insert. Writers must update the existing
            // row instead.
            HasIndex(
                webUnit => new
                {
                    webUnit.Website_Id,
                    webUnit.UserId,
                    webUnit.StartOfUnit,
                    webUnit.Application_Id
                }).IsUnique().HasName("IDX_UserDailyWebsiteActivity_WebsiteId_UserId_StartOfUnit_Application_Id");
        }
    }
}
