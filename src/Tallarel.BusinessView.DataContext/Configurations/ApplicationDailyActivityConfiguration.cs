/*
 * Maps UserDailyApplicationActivity rows: an identity Id; required UserId, StartOfUnit,
 * FirstActivity, LastActivity and Duration; and a required Application reached through
 * Application_Id.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Tallarel.BusinessView.DomainModel.Applications;


namespace Tallarel.BusinessView.DataContext.Configurations {
	internal class ApplicationDailyActivityConfiguration : EntityTypeConfiguration<UserDailyApplicationActivity>
	{
		public ApplicationDailyActivityConfiguration()
		{
			Property(appUnit => appUnit.Id).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
			Property(appUnit => appUnit.UserId).IsRequired();
			Property(appUnit => appUnit.StartOfUnit).IsRequired();
			Property(appUnit => appUnit.FirstActivity).IsRequired();
			Property(appUnit => appUnit.LastActivity).IsRequired();

			// Cascade delete is off, so deleting an Application that still has daily rows is
			// rejected by the database.
			HasRequired(appUnit => appUnit.Application)
				.WithMany()
				.HasForeignKey(a => a.Application_Id)
				.WillCascadeOnDelete(false);

			Property(appUnit => appUnit.Duration).IsRequired();
			// Only one row may exist per application, user and StartOfUnit, so a second insert for
			// the same triple fails.
			HasIndex(appUnit =>
				new {appUnit.Application_Id, appUnit.UserId, appUnit.StartOfUnit}).IsUnique().HasName("IDX_UserDailyApplicationActivity_ApplicationId_UserId_StartOfUnit");
		}
	}
}
