/*
 * Stores per-user settings as key and value rows in UserSettings, deleted together with their
 * user.
 */
using Tallarel.nVisionDotNet.Interoperability.Domain.Users;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Tallarel.nVisionDotNet.Interoperability.Infrastructure.DataAccess.Mappings;

internal sealed class UserSettingConfiguration : IEntityTypeConfiguration<UserSetting>
{
	public void Configure(EntityTypeBuilder<UserSetting> builder)
	{
		builder.ToTable("UserSettings");

		// Each user holds one value per Key, so a second row with the same Key is a key conflict;
		// keys are capped at 200 characters.
		builder.HasKey(x => new { x.UserId, x.Key });
		builder.Property(x => x.UserId).IsRequired();
		builder.Property(x => x.Key).IsRequired().HasMaxLength(200);
		builder.Property(x => x.Value).IsRequired().HasColumnType("text");

		builder.HasOne<User>()
			.WithMany()
			.HasForeignKey(x => x.UserId)
			.OnDelete(DeleteBehavior.Cascade);
	}
}
