/*
 * Receiver and room targets, both nullable, so either may be left out.
 */
using System;

namespace Tallarel.Helpdesk.RestModels.Resources.Chat
{
    public class UserMessageTyping
    {
        public int? ReceiverId { get; set; }
        public Guid? RoomId { get; set; }
    }
}
