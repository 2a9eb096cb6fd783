/*
 * Decides whether users have read a room's message events. A user counts as a reader when they are
 * absent from the message's NotReadByUser list. Any role other than EndUser also needs a
 * last-conversation record for that room, found through the repository. The constructor reads the
 * current user and their role from the origin context once. Room checks for the current user or a
 * given user are cached per instance in a dictionary keyed by room and user.
 */
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.Chat.LastConversations;
using Tallarel.Helpdesk.DomainModel.Chat.RoomEvents;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.HelpDesk.Domain;
using Tallarel.nVision.Web.DomainCore.CoreModels;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Tallarel.Helpdesk.Chat.Services
{
    public sealed class ConnectProRoomEventReadStatusService : IRoomEventReadStatusService
    {
        private readonly ILastConversationRepository _lastConversationRepository;
        private readonly bool _adminOrigin;
        private readonly int _currentUserId;
        /// <summary>
        /// Caches whether a last-conversation record exists for each room and user pair, so
        /// repeated checks on one room reach the repository once. Entries are never refreshed
        /// during this instance's life.
        /// </summary>
        private readonly Dictionary<(Guid RoomId, int UserId), bool> _visitedRooms = new Dictionary<(Guid RoomId, int UserId), bool>();

        public ConnectProRoomEventReadStatusService(IOriginContext originContext,
                                                    ILastConversationRepository lastConversationRepository)
        {
            _lastConversationRepository = lastConversationRepository;
            var user = originContext?.Origin?.User;
            if (user != null)
            {
                // Every role other than EndUser is treated as admin and must have a
                // conversation record before a message counts as read.
                _adminOrigin = user.UserRoleHd != UserRoleHd.EndUser;
                _currentUserId = user.Id;
            }
            else
            {
                _adminOrigin = false;
                // With no origin user, -1 stands for the current user and the admin check is
                // skipped. Only NotReadByUser then decides the result.
                _currentUserId = -1;
            }
        }

        public bool ConversationStatusExists(Guid roomId, int userId)
        {
            return _lastConversationRepository.Get(userId, roomId) != null;
        }

        public IEnumerable<User> GetUsersWhoReadMessage(MessageEvent e)
        {
            var room = e.Room;
            // Readers are room members not in NotReadByUser who are enabled and not deleted.
            // ToArray fixes that set before the per-user repository lookups, which do not use the
            // cache.
            return room.Members.Except(e.NotReadByUser)
                               .Where(u => u.Enabled && !u.Deleted)
                               .ToArray()
                               .Where(u => u.UserRoleHd == UserRoleHd.EndUser || ConversationStatusExists(room.Id, u.Id));
        }

        public bool IsReadByCurrentUser(MessageEvent e)
        {
            if (_adminOrigin)
            {
                if (!_visitedRooms.TryGetValue((e.RoomId, _currentUserId), out bool roomRead))
                {
                    roomRead = ConversationStatusExists(e.RoomId, _currentUserId);
                    _visitedRooms[(e.RoomId, _currentUserId)] = roomRead;
                }

                if (!roomRead)
                {
                    return false;
                }
            }

            return e.NotReadByUser.All(u => u.Id != _currentUserId);
        }

        public bool IsReadByUser(MessageEvent e, User user)
        {
            if (user.UserRoleHd != UserRoleHd.EndUser)
            {
                if (!_visitedRooms.TryGetValue((e.RoomId, user.Id), out bool roomRead))
                {
                    roomRead = ConversationStatusExists(e.RoomId, user.Id);
                    _visitedRooms[(e.RoomId, user.Id)] = roomRead;
                }

                if (!roomRead)
                {
                    return false;
                }
            }

            return e.NotReadByUser.All(u => u.Id != user.Id);
        }
    }
}
