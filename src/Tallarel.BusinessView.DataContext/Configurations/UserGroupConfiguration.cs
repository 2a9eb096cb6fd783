/*
 * Maps UserGroup into the interoperability schema with an application-supplied Id, an index on
 * IdSupervisor and a many-to-many relation from groups to groups.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Tallarel.BusinessView.DomainModel.Users;

namespace Tallarel.BusinessView.DataContext.Configurations
{
	public class UserGroupConfiguration : EntityTypeConfiguration<UserGroup>
	{
		public UserGroupConfiguration()
		{
			ToTable("interoperability.UserGroups");
			HasKey(userGroup => userGroup.Id);
			// Identity generation is off, so every insert must set Id itself.
			Property(userGroup => userGroup.Id).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
			HasIndex(userGroup => new { userGroup.IdSupervisor }).HasName("IDX_UserGroup_IdSupervisor");
			// MemberOf and Members are the two ends of one relation, and each group-to-group pair
			// is stored as a row of the UserGroupUserGroups join table.
			HasMany(userGroup => userGroup.MemberOf)
				.WithMany(userGroup => userGroup.Members)
				.Map(
					c =>
					{
						c.ToTable("UserGroupUserGroups", "interoperability");
					});
		}
	}
}
