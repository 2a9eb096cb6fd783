/*
 * Maps ScriptExecutionNVisionLog onto the view public.view_script_execution_result rather than a
 * table, so migrations create nothing for it; each property is bound to one of the view's
 * snake_case columns.
 */
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Executions;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Tallarel.nVisionDotNet.Scripts.Infrastructure.DataAccess.Mappings;

internal sealed class ScriptExecutionNVisionLogConfiguration : IEntityTypeConfiguration<ScriptExecutionNVisionLog>
{
    public void Configure(EntityTypeBuilder<ScriptExecutionNVisionLog> builder)
    {
        // A key is declared so execution results can reference a log row by NVisionLogId; log_id
        // must be unique in the view for EF Core to track rows correctly.
        builder
            .ToView("view_script_execution_result", "public")
            .HasKey(e => e.NVisionLogId);

        builder
            .Property(e => e.NVisionLogId)
            .HasColumnName("log_id");

        builder
            .Property(e => e.ResultStatus)
            .HasColumnName("result_status");

        builder
            .Property(e => e.Output)
            .HasColumnName("output");

        builder
            .Property(e => e.ErrorMessages)
            .HasColumnName("error_messages");

        builder
            .Property(e => e.StartedAt)
            .HasColumnName("started_at");

        builder
            .Property(e => e.CompletedAt)
            .HasColumnName("completed_at");
    }
}
