/*
 * Contract with a single call that starts event processing on the bus.
 */
namespace Tallarel.Core.Domain;

public interface IEventBusSignal
{
    void StartEventProcessing();
}
