/*
 * Read-only switch reporting whether chat is enabled.
 */
namespace Tallarel.Helpdesk.Chat
{
    public interface IChatConfig
    {
        bool ChatIsEnabled { get; }
    }
}
