/*
 * Configures UserGroup with caller-assigned ids, a named index on its supervisor id and a
 * self-referencing many-to-many MemberOf stored in interoperability.UserGroupUserGroups, where
 * both ends of each row are groups.
 */
using System.Collections.Generic;
using Tallarel.nVisionDotNet.Interoperability.Domain.Users;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Tallarel.nVisionDotNet.Interoperability.Infrastructure.DataAccess.Mappings;

internal sealed class UserGroupConfiguration : IEntityTypeConfiguration<UserGroup>
{
	public void Configure(EntityTypeBuilder<UserGroup> builder)
	{
		builder.HasKey(userGroup => userGroup.Id);

		// Ids are supplied by the caller; the database never generates them.
		builder.Property(userGroup => userGroup.Id)
			   .ValueGeneratedNever();

		builder.HasIndex(userGroup => userGroup.IdSupervisor)
			.HasDatabaseName("IDX_UserGroup_IdSupervisor");

		// MemberOf has no inverse navigation. Both ends point at UserGroup, so the two shadow keys
		// UserGroupId and UserGroupId1 tell them apart. ClientSetNull gives neither foreign key a
		// database cascade, so the database does not remove join rows that name a deleted group.
		builder
			.HasMany(userGroup => userGroup.MemberOf)
			.WithMany()
			.UsingEntity<Dictionary<string, object>>("UserGroupUserGroup",
									l => l.HasOne<UserGroup>().WithMany().HasForeignKey("UserGroupId1").OnDelete(DeleteBehavior.ClientSetNull).HasConstraintName("FK_UserGroupsUserGroups_2"),
									r => r.HasOne<UserGroup>().WithMany().HasForeignKey("UserGroupId").OnDelete(DeleteBehavior.ClientSetNull).HasConstraintName("FK_UserGroupsUserGroups_1"),
									j =>
									{
										j.HasKey("UserGroupId", "UserGroupId1").HasName("PK_interoperability.UserGroupUserGroups");
										j.ToTable("UserGroupUserGroups", "interoperability");
										j.HasIndex(new[] { "UserGroupId" }, "UserGroupUserGroups_IX_UserGroup_Id");
										j.HasIndex(new[] { "UserGroupId1" }, "UserGroupUserGroups_IX_UserGroup_Id1");
										j.IndexerProperty<int>("UserGroupId").HasColumnName("UserGroup_Id");
										j.IndexerProperty<int>("UserGroupId1").HasColumnName("UserGroup_Id1");
									});
	}
}
