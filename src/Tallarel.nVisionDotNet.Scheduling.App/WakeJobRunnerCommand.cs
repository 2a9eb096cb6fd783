using Tallarel.nVisionDotNet.Common.App.Commands;
using Tallarel.nVisionDotNet.Common.Contracts.Commands;

namespace Tallarel.nVisionDotNet.Scheduling.App;

/// <summary>
/// Sent after a change that moves a job's due time, so the runner plans again at once.
/// </summary>
public sealed record WakeJobRunnerCommand : IAsyncInMemoryCommand;

public sealed class WakeJobRunnerCommandHandler(IJobRunnerSignal signal) : ICommandHandler<WakeJobRunnerCommand>
{
    public Task Handle(WakeJobRunnerCommand command, CancellationToken cancellationToken)
    {
        signal.Wake();
        return Task.CompletedTask;
    }
}
