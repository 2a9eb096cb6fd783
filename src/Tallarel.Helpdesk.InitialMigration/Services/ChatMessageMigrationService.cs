/*
 * Converts a single source chat message into a private message between the two members of its
 * room, using the room mappings built by ChatRoomMigrationService. A message is dropped with a
 * warning when its room was not kept or its sender is not a member of that room. Otherwise the
 * receiver is the other member, and the read flag comes from the receiver's last read message id.
 */
using Tallarel.Helpdesk.InitialMigration.DataAccess;
using Tallarel.Helpdesk.InitialMigration.ModelMappings;
using Tallarel.Helpdesk.InitialMigration.ReadModel;
using Tallarel.Helpdesk.InitialMigration.WriteModel;
using NLog;
using System.Linq;

namespace Tallarel.Helpdesk.InitialMigration.Services
{
    /// <summary>
    /// Write side service for chat message migration.
    /// </summary>
    public class ChatMessageMigrationService
    {
        private IWriteModelContext _writeModelContext;
        private NLog.Logger _logger = LogManager.GetCurrentClassLogger();
        
        public ChatMessageMigrationService(IWriteModelContext writeModelContext)
        {
            _writeModelContext = writeModelContext;
        }

        public void ImportChatMessage(HdChatMsg hdChatMsg, ChatRoomMappings chatRoomMappings, UserMappings userMappings)
        {
            if (chatRoomMappings.IsMapped(hdChatMsg.HdChatRoomId))
            {
                var chatRoom = chatRoomMappings.MapRoom(hdChatMsg.HdChatRoomId);
                var sender = chatRoom.Members.SingleOrDefault(x => x.HdUserId == hdChatMsg.HdUserId);
                if (sender != null)
                {
                    // Single succeeds because kept rooms hold exactly two members with different
                    // user ids, so exactly one member differs from the sender.
                    var receiver = chatRoom.Members.Single(x => x.HdUserId != sender.HdUserId);

                    var chatPrivateMessage = new ChatPrivateMessage
                    {
                        SenderId = sender.HdUserId, 
                        ReceiverId = receiver.HdUserId,
                        Content = hdChatMsg.Msg, 
                        CreationDate = hdChatMsg.DateTime.ToUniversalTime(),
                        IsRead = IsRead(hdChatMsg, receiver)
                    };

                    _writeModelContext.InsertChatPrivateMessage(chatPrivateMessage);
                }
                else
                {
                    _logger.Warn($"Discarding the message {hdChatMsg.HdChatMsgId} because its sender was not found in the room.");
                }
            }
            else
            {
                _logger.Warn($"Discarding the message {hdChatMsg.HdChatMsgId} because its chat room was invalid and discarded.");
            }
        }

        private bool IsRead(HdChatMsg msg, HdChatRoomMember user)
        {
            // Message ids are compared as ordered numbers. If the receiver last read message 40,
            // message 38 counts as read and message 41 does not.
            return msg.HdChatMsgId <= user.LastHdChatMsgId;
        }
    }
}
