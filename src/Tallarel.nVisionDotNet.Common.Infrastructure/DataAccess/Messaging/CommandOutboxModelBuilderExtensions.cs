/*
 * Maps the outbox row type onto its table so the DbContext model matches the table the migrations
 * create.
 */
using Microsoft.EntityFrameworkCore;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using Tallarel.nVisionDotNet.Common.Infrastructure.Messaging.Commands;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.DataAccess.Messaging;

public static class CommandOutboxModelBuilderExtensions
{
    /// <summary>
    /// Maps CommandRow to the module's outbox table, in the schema of the DbContext, as the modules'
    /// migrations create it.
    /// </summary>
    public static ModelBuilder AddCommandsTableMapping(this ModelBuilder builder)
    {
        builder.Entity<CommandRow>(b =>
        {
            b.ToTable(MessagingTableNames.CommandOutbox);
            b.HasKey(x => x.Id);
            b.Property(x => x.Id).UseIdentityByDefaultColumn();
            b.Property(x => x.CommandType).IsRequired();
            b.Property(x => x.PartitionKey).IsRequired();
            b.Property(x => x.Payload).IsRequired();
            b.Property(x => x.RecipientModule).IsRequired();
            // ResponseJson is left out of the mapping, so Entity Framework neither stores nor
            // loads it.
            b.Ignore(x => x.ResponseJson);
            // Both indexes are partial and must keep the same filters and the same null order as
            // the migration's IX_CommandOutbox indexes, or the model and the database drift apart.
            b.HasIndex(x => x.ReservedUntil).HasFilter("\"CommandStatus\" IN (2, 3)");
            b.HasIndex(x => x.ScheduledSendTime).HasFilter("\"CommandStatus\" = 1").HasNullSortOrder(NullSortOrder.NullsFirst);
        });
        return builder;
    }
}
