/*
 * Exposes a single integer wait timeout for chat event handling.
 */
namespace Tallarel.HelpDesk.Domain.Interface.Chat
{
    public interface IChatEventBusConfig
    {
        int WaitTimeout { get; }
    }
}
