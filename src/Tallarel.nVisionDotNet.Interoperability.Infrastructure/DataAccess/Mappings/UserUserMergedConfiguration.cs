/*
 * Maps UserUserMerged to its own table, keyed by the pair of user id and merged-user id, with
 * explicit names for the columns, key, foreign key and index. Each row belongs to one User through
 * that user's UsersMerged collection, and deleting the user cascades to delete its rows.
 */
using Tallarel.nVisionDotNet.Interoperability.Domain.Users;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Tallarel.nVisionDotNet.Interoperability.Infrastructure.DataAccess.Mappings;

internal sealed class UserUserMergedConfiguration
    : IEntityTypeConfiguration<UserUserMerged>
{
    public void Configure(EntityTypeBuilder<UserUserMerged> builder)
    {
        builder.ToTable(nameof(UserUserMerged));
        builder.HasKey(uum => new { uum.UserId, uum.UserMergedId }).HasName(
            "PK_interoperability.UserUserMerged");

        builder.Property(uum => uum.UserId).HasColumnName("User_Id");
        builder.Property(uum => uum.UserMergedId).HasColumnName("UserMerged_Id");

        builder.HasOne(uum => uum.User).WithMany(u => u.UsersMerged)
            .HasForeignKey(uum => uum.UserId)
            .OnDelete(DeleteBehavior.Cascade)
            .HasConstraintName(
                "FK_interoperability.UserUserMerged_interoperability.Users_User_");

        // Named index on User_Id alone, in addition to the composite key.
        builder.HasIndex(e => e.UserId, "UserUserMerged_IX_User_Id");
    }
}
