/*
 * Maps the link between a report template space and a user group. The composite key of both ids
 * allows each pair only once, and the space's mapping deletes these rows together with the space.
 */
using Tallarel.nVisionDotNet.Domain.ReportTemplateSpaces;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Tallarel.nVisionDotNet.Reporting.Infrastructure.DataAccess.Mappings;

public class ReportTemplateSpaceUserGroupConfiguration : IEntityTypeConfiguration<ReportTemplateSpaceUserGroup>
{
    public void Configure(EntityTypeBuilder<ReportTemplateSpaceUserGroup> builder)
    {
        builder.HasKey(x => new { x.ReportTemplateSpaceId, x.UserGroupId });

        builder.Property(x => x.ReportTemplateSpaceId).HasColumnOrder(0).IsRequired();
        builder.Property(x => x.UserGroupId).HasColumnOrder(1).IsRequired();
    }
}
