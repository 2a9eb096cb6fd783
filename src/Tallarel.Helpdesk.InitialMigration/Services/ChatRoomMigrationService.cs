/*
 * Builds the in-memory room mappings that ChatMessageMigrationService later uses, keeping only
 * rooms that are two-person conversations. For each source room it gathers the members whose users
 * are mapped. The room is kept only when exactly two such members remain and they are different
 * users. Nothing is written to the database here.
 */
using Tallarel.Helpdesk.InitialMigration.ModelMappings;
using Tallarel.Helpdesk.InitialMigration.ReadModel;
using Tallarel.Helpdesk.InitialMigration.WriteModel;
using NLog;
using System.Collections.ObjectModel;
using System.Linq;

namespace Tallarel.Helpdesk.InitialMigration.Services
{
    /// <summary>
    /// Write side service for chat room migration.
    /// </summary>
    public class ChatRoomMigrationService
    {
		private NLog.Logger _logger = LogManager.GetCurrentClassLogger();

        public ChatRoomMigrationService()
        {
        }

        public ChatRoomMappings ImportChatRooms(ReadOnlyCollection<HdChatRoom> hdChatRoomList, ReadOnlyCollection<HdChatRoomMember> hdChatRoomMemberList, UserMappings userMappings)
        {
			_logger.Info("Importing chat rooms.");
            var chatRoomMappings = new ChatRoomMappings();
            
            foreach(var hdChatRoom in hdChatRoomList)
            {
                _logger.Trace($"Importing chat room [{hdChatRoom.HdChatRoomId}]");

                // Unmapped users are filtered out before counting. A room with three members, one
                // of them unmapped, therefore still qualifies with two. The whole member list is
                // scanned once for every room.
                var hdChatRoomMemberListInChatRoom = hdChatRoomMemberList
                    .Where(crm => crm.HdChatRoomId==hdChatRoom.HdChatRoomId && userMappings.IsMapped(crm.HdUserId)).ToList();

                if (hdChatRoomMemberListInChatRoom.Count == 2)
                {
                    if (hdChatRoomMemberListInChatRoom[0].HdUserId != hdChatRoomMemberListInChatRoom[1].HdUserId)
                    {
                        // The kept room reuses the source room id and the filtered member records,
                        // including their last read message ids, which the message import reads.
                        chatRoomMappings.AddMapping(hdChatRoom.HdChatRoomId, new ChatRoom
                        {
                            Id = hdChatRoom.HdChatRoomId,
                            Members = hdChatRoomMemberListInChatRoom
                        });
                    }
                    else
                    {
                        _logger.Warn($"Discarding the chat room {hdChatRoom.HdChatRoomId} because it contains the same user twice.");
                    }
                }
                else
                {
                    _logger.Warn($"Discarding the chat room {hdChatRoom.HdChatRoomId} because of invalid user count ({hdChatRoomMemberListInChatRoom.Count}).");
                }
            }

            _logger.Trace("Imported all chat rooms.");
            return chatRoomMappings;
        }
    }
}
