/*
 * Holds one legacy chat room's id, its Group_ flag and its last message id.
 */
namespace Tallarel.Helpdesk.InitialMigration.ReadModel
{
    public class HdChatRoom
    {
        public bool Group_ { get; set; }

        public int HdChatRoomId { get; set; }

        public int LastHdChatMsgId { get; set; }
    }
}
