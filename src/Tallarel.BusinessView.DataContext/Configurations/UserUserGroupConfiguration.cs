/*
 * Maps SimpleUserUserGroup to interoperability.UserAllGroups, one row per user and group pair,
 * keyed on both ids so a pair appears once, with columns named User_Id and UserGroup_Id.
 */
using System.Data.Entity.ModelConfiguration;
using Tallarel.BusinessView.DomainModel.Users;

namespace Tallarel.BusinessView.DataContext.Configurations
{
	public class UserUserGroupConfiguration : EntityTypeConfiguration<SimpleUserUserGroup>
	{
		public UserUserGroupConfiguration()
		{
			ToTable("interoperability.UserAllGroups");
			HasKey(uug => new { uug.UserId, uug.UserGroupId });
			Property(uug => uug.UserId).HasColumnName("User_Id");
			Property(uug => uug.UserGroupId).HasColumnName("UserGroup_Id");
		}
	}
}
