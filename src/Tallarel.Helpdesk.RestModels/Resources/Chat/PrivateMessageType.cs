/*
 * Separates plain private chat messages from private messages that transfer a file.
 */
namespace Tallarel.Helpdesk.RestModels.Resources.Chat
{
public enum PrivateMessageType
{
    Message,
    FileTransferMessage
}
}
