/*
 * Tells one-to-one chat conversations apart from conversations held in a room.
 */
namespace Tallarel.Helpdesk.RestModels.Resources.Chat
{
public enum ConversationType
{
    PrivateConversation,
    RoomConversation
}
}
