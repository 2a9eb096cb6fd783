/*
 * Tells the processor of a module that new events are waiting.
 */
namespace Tallarel.nVisionDotNet.nVisionWebProxy.Infrastructure.Services;

public interface IEventBusSignal
{
    void StartEventProcessing(NVisionWebModule module);
}
