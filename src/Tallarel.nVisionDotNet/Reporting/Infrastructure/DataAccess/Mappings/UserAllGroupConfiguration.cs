/*
 * Maps user to user group membership rows onto the existing interoperability.UserAllGroups table
 * and its underscore column names. The pair of ids is the key, and migrations never create or
 * change this table.
 */
using Tallarel.nVisionDotNet.Domain.Users;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Tallarel.nVisionDotNet.Reporting.Infrastructure.DataAccess.Mappings;

internal class UserAllGroupConfiguration : IEntityTypeConfiguration<UserAllGroup>
{
    public void Configure(EntityTypeBuilder<UserAllGroup> builder)
    {
        builder.ToTable("UserAllGroups", "interoperability")
            .HasKey(u => new { u.UserId, u.UserGroupId });

        builder.Property(x => x.UserGroupId).HasColumnName("UserGroup_Id");
        builder.Property(x => x.UserId).HasColumnName("User_Id");
        //NOTE: This table is defined in nVision DB:
        builder.Metadata.SetIsTableExcludedFromMigrations(true);
    }
}
