using Tallarel.nVisionDotNet.Common.App.Extensions;
using Tallarel.nVisionDotNet.Common.Contracts.Commands;
using Tallarel.nVisionDotNet.Common.Contracts.Context;
using MediatR;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.Messaging.CommandDispatching;

public class CommandProcessor : ICommandProcessor
{
    private readonly IServiceScopeFactory _serviceScopeFactory;
    private readonly ILogger<CommandProcessor> _logger;

    public CommandProcessor(IServiceScopeFactory serviceScopeFactory, ILogger<CommandProcessor> logger)
    {
        _serviceScopeFactory = serviceScopeFactory;
        _logger = logger;
    }

    public async Task ProcessAsync(CommandTask commandTask, CancellationToken cancellationToken)
    {
        var command = commandTask.Command;

        // The first attempt plus MaxRetryCount retries; with MaxRetryCount 0 this loop runs once.
        for (var attempt = 1; attempt <= commandTask.DispatchingSettings.MaxRetryCount + 1; attempt++)
        {
            cancellationToken.ThrowIfCancellationRequested();

            // Each attempt gets a fresh scope and mediator, so an abandoned attempt never shares
            // scoped services with its retry.
            await using var serviceScope = _serviceScopeFactory.CreateAsyncScopeWithCallContext(commandTask.CallContext.ToAsyncMessageCallContext());
            var mediator = serviceScope.ServiceProvider.GetRequiredService<IMediator>();
            using var linkedCancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken, commandTask.TimeoutCancellationToken);
            var sendTask = mediator.Send(command, linkedCancellationTokenSource.Token);

            Task winner;
            try
            {
                // TimeoutTask only completes once the grace period after CommandTimeout has also
                // passed without a completion signal.
                winner = await Task.WhenAny(sendTask, commandTask.TimeoutTask);
            }
            finally
            {
                // Cancels the attempt whichever task wins, so a send still running after the
                // timeout is told to stop.
                linkedCancellationTokenSource.Cancel();
            }

            // A send that stopped on the fired timeout token has timed out, so it takes the timeout path.
            if (winner == sendTask && !(sendTask.IsCanceled && commandTask.TimeoutCancellationToken.IsCancellationRequested))
            {
                object? result;
                try
                {
                    result = await sendTask;
                }
                catch (OperationCanceledException) when (cancellationToken.IsCancellationRequested)
                {
                    // The host is shutting down, so the command is handed back to be processed again.
                    await commandTask.CancelDueToShutdownAsync();
                    return;
                }
                catch (Exception exception)
                {
                    // A handler exception ends processing at once; only timeouts are retried.
                    await commandTask.FailAsync(exception);
                    return;
                }

                // The response is written to the row before CompleteAsync so it is saved along
                // with the completion.
                commandTask.CommandRow.ResponseJson = MicrosoftJsonSerializer.Serialize(result);
                await commandTask.CompleteAsync();
                return;
            }

            // Timeout fired. If retries remain, abandoned attempt is left to drain;
            // its late completion is logged in the background.
            if (attempt <= commandTask.DispatchingSettings.MaxRetryCount)
            {
                // A send that stopped on the timeout token leaves the timeout callback waiting out
                // the grace period; it is released before the retry arms fresh sources.
                if (!commandTask.TimeoutTask.IsCompleted)
                {
                    commandTask.ResetTimeout();
                }
                AttachLoggingToAbandonedTask(sendTask, commandTask, attempt);

                if (commandTask.DispatchingSettings.RetryDelay > TimeSpan.Zero)
                {
                    await Task.Delay(commandTask.DispatchingSettings.RetryDelay, cancellationToken);
                }

                // The retry gets a timeout of its own; the fired one would cancel it at once.
                commandTask.SetTimeout();
                continue;
            }

            // The last attempt also timed out, so the command is reported as timed out instead of
            // retried.
            await commandTask.TimeoutAsync();
            return;
        }
    }

    /// <summary>
    /// Logs when an abandoned send finishes; task.Exception is null when it ended without a fault.
    /// </summary>
    private void AttachLoggingToAbandonedTask(Task sendTask, CommandTask commandTask, int attempt)
    {
        _ = sendTask.ContinueWith(task =>
        {
            _logger.LogWarning(task.Exception,
                "Processing of command {CommandId} finished after being abandoned due to timeout on attempt {Attempt}.",
                commandTask.CommandId, attempt);
        }, TaskContinuationOptions.ExecuteSynchronously);
    }
}
