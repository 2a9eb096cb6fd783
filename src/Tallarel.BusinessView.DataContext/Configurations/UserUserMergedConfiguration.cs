/*
 * Maps UserUserMerged to interoperability.UserUserMerged, one row per pair of user and merged
 * user, keyed on both ids so a pair appears once, with columns User_Id and UserMerged_Id.
 */
using System.Data.Entity.ModelConfiguration;
using Tallarel.BusinessView.DomainModel.Users;

namespace Tallarel.BusinessView.DataContext.Configurations
{
	public class UserUserMergedConfiguration : EntityTypeConfiguration<UserUserMerged>
	{
		public UserUserMergedConfiguration()
		{
			ToTable("interoperability.UserUserMerged");
			HasKey(uug => new { uug.UserId, uug.UserMergedId });
			Property(uug => uug.UserId).HasColumnName("User_Id");
			Property(uug => uug.UserMergedId).HasColumnName("UserMerged_Id");
		}
	}
}
