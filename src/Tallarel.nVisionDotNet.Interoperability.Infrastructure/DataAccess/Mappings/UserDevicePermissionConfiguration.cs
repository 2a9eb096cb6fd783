/*
 * Reads user and host permission pairs from the public.view_user_devices_permissions view as
 * keyless rows.
 */
using Tallarel.nVisionDotNet.Interoperability.Domain.Devices;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Tallarel.nVisionDotNet.Interoperability.Infrastructure.DataAccess.Mappings;

internal sealed class UserDevicePermissionConfiguration : IEntityTypeConfiguration<UserDevicePermission>
{
	public void Configure(EntityTypeBuilder<UserDevicePermission> builder)
	{
		builder.ToView("view_user_devices_permissions", "public");

		// Without a key, EF does not track these rows or save changes to them, and repeated pairs
		// come back as separate results.
		builder.HasNoKey();

		builder.Property(x => x.HostId).HasColumnName("host_id");
		builder.Property(x => x.UserId).HasColumnName("user_id");
	}
}
