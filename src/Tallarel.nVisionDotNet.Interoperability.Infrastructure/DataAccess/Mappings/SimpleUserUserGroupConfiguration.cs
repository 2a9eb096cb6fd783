/*
 * Maps SimpleUserUserGroup to the UserAllGroups table as a pair of user and group ids, with one
 * index per column.
 */
using Tallarel.nVisionDotNet.Interoperability.Domain.Users;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Tallarel.nVisionDotNet.Interoperability.Infrastructure.DataAccess.Mappings;

internal sealed class SimpleUserUserGroupConfiguration : IEntityTypeConfiguration<SimpleUserUserGroup>
{
	public void Configure(EntityTypeBuilder<SimpleUserUserGroup> builder)
	{
		builder.ToTable("UserAllGroups");

		// Composite key, so each user and group pair appears once; the key constraint gets an
		// explicit name instead of the conventional one.
		builder.HasKey(uug => new { uug.UserId, uug.UserGroupId })
		   .HasName("FK_UserUserGroupConfiguration");

		builder.Property(uug => uug.UserId)
			.HasColumnName("User_Id");

		builder.Property(uug => uug.UserGroupId)
			.HasColumnName("UserGroup_Id");

		// Indexes
		builder.HasIndex(e => e.UserGroupId, "UserAllGroups_IX_UserGroup_Id");

		builder.HasIndex(e => e.UserId, "UserAllGroups_IX_User_Id");
	}
}
