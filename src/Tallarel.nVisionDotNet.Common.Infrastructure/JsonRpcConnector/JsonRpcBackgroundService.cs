/*
 * Hosted service that keeps every JSON-RPC server connector listening until the host stops. On
 * start it checks the enabled flag and resolves all IJsonRpcConnector registrations from one async
 * scope that lasts the whole run. It keeps only those whose IsJsonRpcServer is true and runs one
 * loop per connector concurrently. Each loop restarts listening after a normal completion with a
 * short pause, backs off after errors, and on shutdown asks the connector to stop once dispatch
 * has finished.
 */
using Tallarel.nVisionDotNet.Common.App.Helpers;

using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.JsonRpcConnector;

public class JsonRpcBackgroundService(
    IServiceScopeFactory serviceScopeFactory,
    IOptions<JsonRpcSettings> jsonRpcSettings,
    ILogger<JsonRpcBackgroundService> logger)
    : BackgroundService
{
    private readonly JsonRpcSettings _jsonRpcSettings = jsonRpcSettings.Value;

    protected override async Task ExecuteAsync(CancellationToken stoppingToken)
    {
        if (!_jsonRpcSettings.ServerListeningEnabled)
        {
            logger.LogInformation("JsonRpcBackgroundService is disabled. Skipping execution.");
            return;
        }

        // The scope is held until every loop has finished, so connectors resolved from it are not
        // disposed while they are still listening.
        await using AsyncServiceScope scope = serviceScopeFactory.CreateAsyncScope();

        IJsonRpcConnector[] jsonRpcServers = scope.ServiceProvider
            .GetServices<IJsonRpcConnector>()
            .Where(x => x.IsJsonRpcServer)
            .ToArray();

        if (jsonRpcServers.Length == 0)
        {
            logger.LogInformation("No JsonRpcServers were discovered for the JsonRpcBackgroundService to process.");
            return;
        }

        logger.LogInformation(
            "JsonRpcBackgroundService started. Found {Count} JsonRpcServers: {JsonRpcServers}.",
            jsonRpcServers.Length,
            jsonRpcServers.Select(x => x.GetType().Name));

        // Completes only when every loop has exited, which happens after stoppingToken is
        // cancelled.
        await Task.WhenAll(jsonRpcServers.Select(x => RunJsonRpcServerLoopAsync(x, stoppingToken)));

        logger.LogInformation("JsonRpcBackgroundService completed.");
    }

    private async Task RunJsonRpcServerLoopAsync(IJsonRpcConnector jsonRpcConnector, CancellationToken stoppingToken)
    {
        string jsonRpcServerName = jsonRpcConnector.GetType().Name;

        // Each connector gets its own DelayProvider, so backoff state is not shared between loops.
        DelayProvider delayProvider = new();

        logger.LogInformation("JsonRpcServer {JsonRpcServer} started.", jsonRpcServerName);

        while (!stoppingToken.IsCancellationRequested)
        {
            try
            {
                try
                {
                    // WaitAsync lets this await return on shutdown even if the connector's own
                    // task does not observe the token.
                    await jsonRpcConnector.StartListeningAndWaitForCompletionAsync(stoppingToken)
                        .WaitAsync(stoppingToken);

                    logger.LogDebug("JsonRpcServer {JsonRpcServer} completed listening.", jsonRpcServerName);

                    // A clean completion resets the backoff, and the 100 ms pause keeps a
                    // connection that ends at once from spinning the loop.
                    delayProvider.ResetDelay();

                    await Task.Delay(TimeSpan.FromMilliseconds(100), stoppingToken);
                }
                catch (Exception ex) when (ex is not OperationCanceledException || !stoppingToken.IsCancellationRequested)
                {
                    // The filter lets only shutdown cancellation reach the outer catch; any other
                    // failure, including an OperationCanceledException raised without shutdown, is
                    // logged here and followed by a backoff delay.
                    logger.LogError(
                        ex,
                        "An error occurred while the JsonRpcServer {JsonRpcServer} was listening.",
                        jsonRpcServerName);

                    // This delay observes stoppingToken, so shutdown during backoff throws into
                    // the outer catch, and the while condition then ends the loop.
                    await Task.Delay(delayProvider.GetDelay(), stoppingToken);
                }
            }
            catch (OperationCanceledException)
            {
                logger.LogDebug(
                    "JsonRpcServer {JsonRpcServer} cancelled due to shutdown.",
                    jsonRpcServerName);
            }
        }

        try
        {
            // Failures while stopping are logged and swallowed, so this loop's task still
            // completes normally inside Task.WhenAll.
            await jsonRpcConnector.StopListeningWhenDispatchCompleted();
        }
        catch (Exception ex)
        {
            logger.LogError(
                ex,
                "An error occurred while stopping the JsonRpcServer {JsonRpcServer}.",
                jsonRpcServerName);
        }

        logger.LogInformation("JsonRpcServer {JsonRpcServer} stopped.", jsonRpcServerName);
    }
}
