/*
 * Links a legacy user to a chat room, with the first and last message ids recorded for that
 * membership.
 */
namespace Tallarel.Helpdesk.InitialMigration.ReadModel
{
    public class HdChatRoomMember
    {
        public int FirstHdChatMsgId { get; set; }

        public int HdChatRoomId { get; set; }

        public int HdChatRoomMembersId { get; set; }

        public int HdUserId { get; set; }

        public int LastHdChatMsgId { get; set; }
    }
}
