/*
 * Separates ordinary chat rooms from rooms kept for complaints.
 */
namespace Tallarel.Helpdesk.RestModels.Resources.Chat
{
public enum RoomType
{
    ChatRoom,
    ComplaintRoom
}
}
