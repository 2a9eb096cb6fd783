/*
 * Holds one legacy chat message: its room, sender user id, timestamp, text and a SpecialMsg flag.
 */
using System;

namespace Tallarel.Helpdesk.InitialMigration.ReadModel
{
    public class HdChatMsg
    {
        public DateTime DateTime { get; set; }

        public int HdChatMsgId { get; set; }

        public int HdChatRoomId { get; set; }

        public int HdUserId { get; set; }

        public string Msg { get; set; }

        public bool SpecialMsg { get; set; }
    }
}
