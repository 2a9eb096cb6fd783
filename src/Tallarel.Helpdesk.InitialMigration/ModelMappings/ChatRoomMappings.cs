/*
 * Keeps the ChatRoom entity created for each legacy chat room id. Other migration steps can then
 * check for a room with IsMapped and fetch it with MapRoom.
 */
using System;
using System.Collections.Generic;
using Tallarel.Helpdesk.InitialMigration.WriteModel;

namespace Tallarel.Helpdesk.InitialMigration.ModelMappings
{
    public class ChatRoomMappings
    {
        private IDictionary<int, ChatRoom> _mappings = new Dictionary<int, ChatRoom>();

        public void AddMapping(int chatRoomId, ChatRoom entity)
        {
            // Adding an id that is already present throws ArgumentException, so each legacy room
            // must be mapped only once.
            _mappings.Add(chatRoomId, entity);
        }

        public bool IsMapped(int chatRoomId)
        {
            return _mappings.ContainsKey(chatRoomId);
        }

        /// <summary>
        /// This throws for unknown ids. Callers that may hold an unmapped id should check IsMapped
        /// first.
        /// </summary>
        public ChatRoom MapRoom(int chatRoomId)
        {
            if (_mappings.ContainsKey(chatRoomId))
            {
                return _mappings[chatRoomId];
            }
            throw new ArgumentException($"Unable to map the chat room.");

        }
    }
}
