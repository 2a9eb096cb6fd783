/*
 * Keeps one conversation-status record per user and conversation, creating it on the first dated
 * event and afterwards moving its last-event date. Private conversations are keyed by user and
 * interlocutor, and room conversations by room and member. nVision and ConnectPro rooms use
 * separate creation methods. Each single lookup uses SingleOrDefault, so two records with the same
 * key throw rather than one being picked. New records are only added to the context, and none of
 * the methods save changes.
 */
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.DomainModel.Chat;
using Tallarel.Helpdesk.DomainModel.Chat.LastConversations;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Users;
using Tallarel.nVision.Web.Exceptions;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace Tallarel.Helpdesk.Chat.LastConversations
{
    public class LastConversationAddingService
    {
        private readonly IChatContext _context;

        public LastConversationAddingService(IChatContext context)
        {
            _context = context;
        }

        /// <summary>
        /// The key is directional: a status for A with interlocutor B does not match a call for B
        /// with interlocutor A, so each side needs its own call.
        /// </summary>
        public void AddOrUpdate(User user, User interlocutor, DateTime eventDate)
        {
            Require.NotEmpty(user, () => new ArgumentNullException<User>("User is empty"));
            Require.NotEmpty(interlocutor, () => new ArgumentNullException<User>("Interlocutor is empty"));

            var conversationStatus = _context.ConversationStatuses.OfType<PrivateConversationStatus>()
                .SingleOrDefault(x => x.User.Id == user.Id && x.Interlocutor.Id == interlocutor.Id);

            if (conversationStatus == null)
            {
                conversationStatus = new PrivateConversationStatus(user, interlocutor, eventDate);
                _context.ConversationStatuses.Add(conversationStatus);
                return;
            }
            conversationStatus.UpdateLastEventDate(eventDate);
        }

        public void AddOrUpdateForNVision(Room room, User member, DateTime? eventDate, bool updateOnlyDate)
        {
            Require.NotEmpty(room, () => new ArgumentNullException<Room>("Room is empty"));
            Require.NotEmpty(member, () => new ArgumentNullException<Room>("Member is empty"));

            var conversationStatus = _context.ConversationStatuses.OfType<RoomConversationStatus>()
                .SingleOrDefault(x => x.Room.Id == room.Id && x.User.Id == member.Id);

            if (conversationStatus == null)
            {
                // Without a date a missing status is not created, while an existing one is still
                // passed the null date below.
                if (!eventDate.HasValue)
                    return;

                conversationStatus = RoomConversationStatus.CreateForNVision(room, member, eventDate.Value);
                _context.ConversationStatuses.Add(conversationStatus);
                return;
            }

            // When updateOnlyDate is false the room details are refreshed too, but only for an
            // existing status; a newly created one skips this step.
            conversationStatus.UpdateLastEventDate(eventDate);
            if (!updateOnlyDate)
                conversationStatus.UpdateRoomDetails();
        }

        public void AddOrUpdateForConnectPro(Room room, User member, DateTime? eventDate)
        {
            Require.NotEmpty(room, () => new ArgumentNullException<Room>("Room is empty"));
            Require.NotEmpty(member, () => new ArgumentNullException<Room>("Member is empty"));

            var conversationStatus = _context.ConversationStatuses.OfType<RoomConversationStatus>()
                .SingleOrDefault(x => x.Room.Id == room.Id && x.User.Id == member.Id);

            if (conversationStatus == null)
            {
                if (!eventDate.HasValue)
                    return;

                conversationStatus = RoomConversationStatus.CreateForConnectPro(room, member, eventDate.Value);
                _context.ConversationStatuses.Add(conversationStatus);
                return;
            }

            conversationStatus.UpdateLastEventDate(eventDate);
        }

        /// <summary>
        /// Reconciles every status of the room against the member list. Eligible members get a
        /// status created or updated, and statuses of users absent from the list are removed. The
        /// members argument is not null-checked, so null throws when it is enumerated.
        /// </summary>
        public void AddOrUpdateForConnectPro(Room room, ICollection<User> members, DateTime? eventDate)
        {
            Require.NotEmpty(room, () => new ArgumentNullException<Room>("Room is empty"));

            // All statuses of the room are loaded once with their users included, so the loop and
            // the removal below match by User.Id in memory instead of querying per member.
            var existingStatuses = _context.ConversationStatuses
                .OfType<RoomConversationStatus>()
                .Include(x => x.User)
                .Where(x => x.Room.Id == room.Id)
                .ToArray();

            foreach (var member in members)
            {
                // A member failing CanReceiveAnnotation gets no status created or updated, yet an
                // existing one is kept, because the removal below checks only membership in the
                // list.
                if (!member.CanReceiveAnnotation()) continue;

                var conversationStatus = existingStatuses.FirstOrDefault(x => x.User.Id == member.Id);
                if (conversationStatus == null)
                {
                    if (!eventDate.HasValue)
                        continue;

                    conversationStatus = RoomConversationStatus.CreateForConnectPro(room, member, eventDate.Value);
                    _context.ConversationStatuses.Add(conversationStatus);
                    continue;
                }
                conversationStatus.UpdateLastEventDate(eventDate);
            }

            // Example: existing statuses for users 1, 2 and 3 with members 1 and 3 remove the
            // status of user 2. Statuses added in the loop are not in existingStatuses, so they
            // are never removed here.
            var membersIds = members.Select(x => x.Id).ToList();
            foreach (var conversationStatus in existingStatuses.Where(x => !membersIds.Contains(x.User.Id)))
                _context.ConversationStatuses.Remove(conversationStatus);
        }
    }
}
