/*
 * Runs a single in-memory command by sending it through a MediatR instance resolved from a fresh
 * service scope that carries the command's call context, under a time limit. Shutdown
 * cancellations and timeouts are only logged. Every other failure goes to the exception handler,
 * which may queue a retry. The dispatcher calls this for each task read from the main channel.
 */
using Tallarel.nVisionDotNet.Common.App.Extensions;
using Tallarel.nVisionDotNet.Common.Infrastructure.Extensions;
using MediatR;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
namespace Tallarel.nVisionDotNet.Common.Infrastructure.Messaging.InMemoryCommands;

public class InMemoryCommandProcessor : IInMemoryCommandProcessor
{
    private readonly IServiceScopeFactory _serviceScopeFactory;
    private readonly ILogger<InMemoryCommandProcessor> _logger;
    private readonly InMemoryCommandDispatchingSettings _settings;
    private readonly IInMemoryCommandExceptionHandler _exceptionHandler;

    public InMemoryCommandProcessor(
        IServiceScopeFactory serviceScopeFactory,
        ILogger<InMemoryCommandProcessor> logger,
        IOptions<InMemoryCommandDispatchingSettings> options,
        IInMemoryCommandExceptionHandler exceptionHandler)
    {
        _serviceScopeFactory = serviceScopeFactory;
        _logger = logger;
        _settings = options.Value;
        _exceptionHandler = exceptionHandler;
    }

    public async Task ProcessAsync(InMemoryCommandTask commandTask, CancellationToken cancellationToken)
    {
        var command = commandTask.CommandEnvelope.Command;
        // The stored count is zero-based, so a fresh envelope with 0 retries runs as attempt 1.
        var attempt = commandTask.CommandEnvelope.CommandRetryNumber + 1;

        try
        {
            _logger.LogDebug(
                "Processing command {CommandId}, attempt {Attempt}.",
                commandTask.CommandId,
                attempt);

            // The token from WithTimeout, rather than the caller's, is what Send receives, so the
            // CommandTimeout setting (ten minutes by default) applies to the handler.
            using (var cts = cancellationToken.WithTimeout(_settings.CommandTimeout))
            {
                // Each command gets its own scope so scoped services resolved by handlers are not
                // shared between concurrently running commands; the finally block disposes it even
                // when Send throws.
                var scope = _serviceScopeFactory
                    .CreateAsyncScopeWithCallContext(commandTask.CommandEnvelope.CallContext.ToAsyncInMemoryMessageCallContext());
                try
                {
                    var sender = scope.ServiceProvider.GetRequiredService<IMediator>();
                    await sender.Send(command, cts.Token);

                    _logger.LogDebug(
                        "Successfully processed command {CommandId} on attempt {Attempt}.",
                        commandTask.CommandId,
                        attempt);
                }
                finally
                {
                    await scope.DisposeAsync();
                }
            }
        }
        catch (OperationCanceledException) when (cancellationToken.IsCancellationRequested)
        {
            _logger.LogWarning(
                "Processing of command {CommandId} cancelled due to shutdown on attempt {Attempt}.",
                commandTask.CommandId,
                attempt);
        }
        catch (OperationCanceledException ex)
        {
            _logger.LogError(
                ex,
                "Processing of command {CommandId} timed out on attempt {Attempt}.",
                commandTask.CommandId,
                attempt);
        }
        catch (Exception ex)
        {
            await _exceptionHandler.HandleAsync(ex, commandTask, attempt);
        }
    }
}
