/*
 * Configures FixedAsset with keys supplied by the caller, a defaulted and indexed Deleted flag,
 * and five many-to-one links to users, devices, departments, statuses and types. Unlike the other
 * mappings here, it neither names a table nor excludes one from migrations, so migrations manage
 * this table.
 */
using Tallarel.nVisionDotNet.FixedAssets.Domain.Models;
using Tallarel.nVisionDotNet.FixedAssets.Domain.Models.Interoperability;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Tallarel.nVisionDotNet.FixedAssets.Infrastructure.DataAccess.Mappings;

internal sealed class FixedAssetConfiguration
    : IEntityTypeConfiguration<FixedAsset>
{
    public void Configure(
        EntityTypeBuilder<FixedAsset> builder)
    {
        // The database never generates Ids, so every new FixedAsset needs its Id set before it is
        // saved.
        builder.Property(x => x.Id)
            .ValueGeneratedNever();

        builder.Property(x => x.Deleted)
            .HasDefaultValue(false);

        builder.HasIndex(x => x.Deleted);

        // The three optional owner links set their foreign key to null when the referenced user,
        // device or department is deleted, so the asset is kept.
        builder.HasOne<User>(x => x.ResponsibleUser)
            .WithMany()
            .HasForeignKey(x => x.ResponsibleUserId)
            .IsRequired(false)
            .OnDelete(DeleteBehavior.SetNull);

        builder.HasOne<Device>(x => x.OwnerHost)
            .WithMany()
            .HasForeignKey(x => x.OwnerHostId)
            .IsRequired(false)
            .OnDelete(DeleteBehavior.SetNull);

        builder.HasOne<Department>(x => x.OwnerDepartment)
            .WithMany()
            .HasForeignKey(x => x.OwnerDepartmentId)
            .IsRequired(false)
            .OnDelete(DeleteBehavior.SetNull);

        // Status and type are required; deleting a status or type cascades to every asset that
        // references it.
        builder.HasOne<FixedAssetStatus>(x => x.Status)
            .WithMany()
            .HasForeignKey(x => x.StatusId)
            .IsRequired()
            .OnDelete(DeleteBehavior.Cascade);

        builder.HasOne<FixedAssetType>(x => x.Type)
            .WithMany()
            .HasForeignKey(x => x.TypeId)
            .IsRequired()
            .OnDelete(DeleteBehavior.Cascade);
    }
}
