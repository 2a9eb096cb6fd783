/*
 * Performs a module's asynchronous initialization, with the same shape as IModuleInitializer.
 */
namespace Tallarel.nVisionDotNet.Common.Infrastructure.Modules;

public interface IBackgroundModuleInitializer
{
    Task InitializeAsync(CancellationToken cancellationToken);
}
