/*
 * Abstraction for pushing an event to the clients subscribed to it.
 */
using Tallarel.BusinessView.SignalR.SignalREvents;

namespace Tallarel.BusinessView.SignalR
{
    public interface ISignalRContext
    {
        void TrigerEvent(ASignalREvent signalREvent);
    }
}
