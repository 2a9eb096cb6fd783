/*
 * Maps UserApplicationActivityUnit rows: an identity Id, required UserId, StartOfUnit, Titles and
 * Duration, and a required Application through Application_Id. A unique index covers application,
 * user and unit start.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Tallarel.BusinessView.DomainModel.Applications;

namespace Tallarel.BusinessView.DataContext.Configurations
{
    internal class ApplicationUnitTimelineConfiguration : EntityTypeConfiguration<UserApplicationActivityUnit>
    {
        public ApplicationUnitTimelineConfiguration()
        {
            Property(appUnit => appUnit.Id).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(appUnit => appUnit.UserId).IsRequired();
            Property(appUnit => appUnit.StartOfUnit).IsRequired();
            Property(appUnit => appUnit.Titles).IsRequired();
            // Cascade delete is off, so an Application that still has activity units cannot be
            // deleted until they are removed.
            HasRequired(appUnit => appUnit.Application)
                .WithMany()
                .HasForeignKey(a => a.Application_Id)
                .WillCascadeOnDelete(false);
            
            Property(appUnit => appUnit.Duration).IsRequired();
            HasIndex(appUnit =>
                new {appUnit.Application_Id, appUnit.UserId, appUnit.StartOfUnit}).IsUnique().HasName("IDX_UserApplicationActivityUnit_ApplicationId_UserId_StartOfUnit");
        }
    }
}
