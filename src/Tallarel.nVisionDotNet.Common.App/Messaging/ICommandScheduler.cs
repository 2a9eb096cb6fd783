/*
 * Three scheduling contracts. One schedules a single async command, with an optional send time,
 * recipient module and partition key. One runs an in-memory command directly. The persisting
 * scheduler adds an overload that takes a batch of commands.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Commands;

namespace Tallarel.nVisionDotNet.Common.App.Messaging;

public interface ICommandScheduler
{
    Task ScheduleAsync(IAsyncCommand command, DateTime? scheduledSendTime = null, string? recipientModule = null, string? partitionKey = null);
}

public interface IInMemoryCommandScheduler
{
    Task RunAsync(IAsyncInMemoryCommand command);
}

public interface IPersistingCommandScheduler : ICommandScheduler
{
    Task ScheduleAsync(IEnumerable<IAsyncCommand> commands, DateTime? scheduledSendTime = null, string? recipientModule = null, string? partitionKey = null);
}
