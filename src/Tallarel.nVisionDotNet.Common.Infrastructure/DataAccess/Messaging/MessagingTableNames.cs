/*
 * Name of the command outbox table, kept as one shared constant.
 */
namespace Tallarel.nVisionDotNet.Common.Infrastructure.DataAccess.Messaging;

public static class MessagingTableNames
{
    public const string CommandOutbox = "CommandOutbox";
}
