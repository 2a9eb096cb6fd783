/*
 * Maps UserDevicePermission onto the public-schema view of user device permissions, reading host
 * and user ids.
 */
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Interoperability;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Tallarel.nVisionDotNet.Scripts.Infrastructure.DataAccess.Mappings;

internal sealed class UserDevicePermissionConfiguration: IEntityTypeConfiguration<UserDevicePermission>
{
    public void Configure(EntityTypeBuilder<UserDevicePermission> builder)
    {
        builder.ToView("view_user_devices_permissions", "public");
        // Keyless entities are query-only and never change-tracked, so duplicate rows are allowed
        // but nothing can be saved back.
        builder.HasNoKey();
        builder.Property(x => x.HostId).HasColumnName("host_id");
        builder.Property(x => x.UserId).HasColumnName("user_id");

        // exclude the view from EF Core migrations
        builder.Metadata.SetIsTableExcludedFromMigrations(true);
    }
}
