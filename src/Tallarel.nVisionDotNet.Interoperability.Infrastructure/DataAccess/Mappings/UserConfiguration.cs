/*
 * Configures User with caller-assigned ids, database defaults for permission flags and roles,
 * many-to-many group membership through a dictionary join entity, required collections of group
 * and subordinate rows, and the one-to-one link to an ongoing absence.
 */
using System.Collections.Generic;
using Tallarel.nVisionDotNet.Common.Domain.License;
using Tallarel.nVisionDotNet.Interoperability.Domain.Enums;
using Tallarel.nVisionDotNet.Interoperability.Domain.Users;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Tallarel.nVisionDotNet.Interoperability.Infrastructure.DataAccess.Mappings;

internal sealed class UserConfiguration : IEntityTypeConfiguration<User>
{
	public void Configure(EntityTypeBuilder<User> builder)
	{
		builder.HasKey(user => user.Id);

		// The database never generates ids, so callers must set them before insert.
		builder.Property(user => user.Id)
			   .ValueGeneratedNever();

		// With the sentinel equal to the default, EF leaves the column out of the insert when the
		// value is true and the database default fills it; false is sent explicitly.
		builder.Property(e => e.AccessToContactsPage).HasDefaultValue(true).HasSentinel(true);
		builder.Property(e => e.AllowDesktopPreview).HasDefaultValue(true).HasSentinel(true);
		builder.Property(e => e.HasAccessToSecurityDashboard).HasDefaultValue(false);
		builder.Property(e => e.Modules).HasDefaultValue(NVisionModules.None);
		builder.Property(e => e.SmartTimePrivateTimeEnabled).HasDefaultValue(false);
		// Stored as int. A value of Reserved1 counts as unset, so EF omits it on insert and the
		// database writes NoAccess; a new user left at Reserved1 is stored as NoAccess.
		builder.Property(e => e.UserRoleReport)
			.HasDefaultValue(UserRoleReport.NoAccess)
			.HasConversion<int>()
			.HasSentinel(UserRoleReport.Reserved1);
		builder.Property(e => e.UserRoleScript)
			.HasDefaultValue(UserRoleScript.NoAccess)
			.HasConversion<int>()
			.HasSentinel(UserRoleScript.Reserved1);
		builder.Property(e => e.UserRoleSd).HasDefaultValue(UserRoleSd.NoAccess);
		builder.Property(e => e.VncEnabled).HasDefaultValue(true).HasSentinel(true);

		// The join rows carry shadow UserId and UserGroupId properties mapped to User_Id and
		// UserGroup_Id in interoperability.UserUserGroups; the composite key stops a user joining
		// the same group twice.
		builder
			.HasMany(u => u.MemberOf)
			.WithMany(g => g.Users)
			.UsingEntity<Dictionary<string, object>>("UserUserGroup", l => l
				.HasOne<UserGroup>()
				.WithMany()
				.HasForeignKey("UserGroupId")
				.HasConstraintName("FK_interoperability.UserUserGroups_interoperability.UserGroups_"),
									r => r
									.HasOne<User>()
									.WithMany()
									.HasForeignKey("UserId")
									.HasConstraintName("FK_interoperability.UserUserGroups_interoperability.Users_User_"),
									j =>
									{
										j.HasKey("UserId", "UserGroupId").HasName("PK_interoperability.UserUserGroups");
										j.ToTable("UserUserGroups", "interoperability");
										j.HasIndex(new[] { "UserGroupId" }, "UserUserGroups_IX_UserGroup_Id");
										j.HasIndex(new[] { "UserId" }, "UserUserGroups_IX_User_Id");
										j.IndexerProperty<int>("UserId").HasColumnName("User_Id");
										j.IndexerProperty<int>("UserGroupId").HasColumnName("UserGroup_Id");
									});

		builder.HasMany(u => u.AllGroups)
			.WithOne()
			.IsRequired();

		builder.HasMany(u => u.AllSubordinates)
			.WithOne()
			.IsRequired();

		// The absence row's own Id is the foreign key, so it shares its key with the user; a user
		// may have no absence.
		builder
			.HasOne(u => u.OngoingAbsence)
			.WithOne(oa => oa.AbsentUser)
			.HasForeignKey<OngoingAbsence>(oa => oa.Id)
			.IsRequired();
	}
}
