/*
 * Maps UserProductivityAlert with Id as key and a required User, with no collection of alerts on
 * the user.
 */
using System.Data.Entity.ModelConfiguration;
using Tallarel.BusinessView.DomainModel.ProductivityAlerts;

namespace Tallarel.BusinessView.DataContext.Configurations
{
	public class UserProductivityAlertsConfiguration : EntityTypeConfiguration<UserProductivityAlert>
	{
		public UserProductivityAlertsConfiguration()
		{
			HasKey(productivityAlert => productivityAlert.Id);
			// Cascade delete is off, so deleting a user who still has alerts is refused by the
			// foreign key until those alerts are removed.
			HasRequired(productivityAlert => productivityAlert.User)
				.WithMany()
				.WillCascadeOnDelete(false);
		}
	}
}
