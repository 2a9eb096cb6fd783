/*
 * Performs a module's asynchronous initialization, which the cancellation token can stop.
 */
namespace Tallarel.nVisionDotNet.Common.Infrastructure.Modules;

public interface IModuleInitializer
{
    Task InitializeAsync(CancellationToken cancellationToken);
}
