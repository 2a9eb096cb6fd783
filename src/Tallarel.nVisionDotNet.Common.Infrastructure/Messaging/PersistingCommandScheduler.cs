/*
 * Schedules asynchronous commands through the command scheduler and then saves the unit of work,
 * so callers get scheduling and persistence in one call.
 */
using Tallarel.nVisionDotNet.Common.App.DataAccess;
using Tallarel.nVisionDotNet.Common.App.Messaging;
using Tallarel.nVisionDotNet.Common.Contracts.Commands;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.Messaging;

public sealed class PersistingCommandScheduler : IPersistingCommandScheduler
{
    private readonly ICommandScheduler _commandScheduler;
    private readonly IUnitOfWork _unitOfWork;

    public PersistingCommandScheduler(ICommandScheduler commandScheduler, IUnitOfWork unitOfWork)
    {
        _commandScheduler = commandScheduler;
        _unitOfWork = unitOfWork;
    }

    public async Task ScheduleAsync(IAsyncCommand command, DateTime? scheduledSendTime = null, string? recipientModule = null, string? partitionKey = null)
    {
        await _commandScheduler.ScheduleAsync(command, scheduledSendTime, recipientModule, partitionKey);
        // Runs only after scheduling completes; if ScheduleAsync throws, nothing is saved.
        await _unitOfWork.SaveChangesAsync();
    }

    public async Task ScheduleAsync(IEnumerable<IAsyncCommand> commands, DateTime? scheduledSendTime = null, string? recipientModule = null, string? partitionKey = null)
    {
        foreach (var command in commands)
        {
            await _commandScheduler.ScheduleAsync(command, scheduledSendTime, recipientModule, partitionKey);
        }
        // One save covers the whole batch after every command is scheduled, and an empty sequence
        // still triggers the save.
        await _unitOfWork.SaveChangesAsync();
    }
}
