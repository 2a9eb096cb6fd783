/*
 * Tracks, per user, the latest activity in a conversation. Private conversations record the other
 * user. Room conversations record the room with a cached title and member list. The base class
 * keeps the owner and LastEventDate, and UpdateLastEventDate changes that date only when one is
 * supplied. Room statuses are built through two factories and refreshed from their Room by
 * UpdateRoomDetails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.DomainModel.Chat.LastConversations;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.DomainModel.Chat.LastConversations
{
    public abstract class ConversationStatus : IEntity<Guid>
    {
        protected ConversationStatus(User user, DateTime lastEventDate)
        {
            Id = Guid.NewGuid();
            User = user;
            LastEventDate = lastEventDate;
        }

        protected ConversationStatus()
        {
        }

        public Guid Id { get; private set; }
        public DateTime LastEventDate { get; protected set; }
        public virtual User User { get; private set; }

        /// <summary>
        /// A null date leaves LastEventDate unchanged. A supplied date overwrites it even if it is
        /// earlier than the stored one.
        /// </summary>
        public void UpdateLastEventDate(DateTime? eventDate)
        {
            if (eventDate.HasValue)
            {
                LastEventDate = eventDate.Value;
            }
        }
    }

    public class PrivateConversationStatus : ConversationStatus
    {
        public PrivateConversationStatus(User user, User interlocutor, DateTime eventDate)
            : base(user, eventDate)
        {
            Interlocutor = interlocutor;
        }

        protected PrivateConversationStatus()
        {
        }

        public virtual User Interlocutor { get; private set; }
    }
}

namespace Tallarel.Helpdesk.DomainModel.Chat.LastConversations
{
    public class RoomConversationStatus : ConversationStatus
    {
        /// <summary>
        /// Private, so room statuses can only be built through the two factory methods below.
        /// </summary>
        private RoomConversationStatus(User user, DateTime lastEventDate)
            : base(user, lastEventDate)
        {
        }

        protected RoomConversationStatus()
        {
        }

        /// <summary>
        /// Takes a snapshot of the room title and copies the members into a new list. Later room
        /// changes appear only after UpdateRoomDetails.
        /// </summary>
        public static RoomConversationStatus CreateForNVision(Room room, User member, DateTime eventDate)
        {
            var roomConversationStatus = new RoomConversationStatus(user: member, lastEventDate: eventDate)
            {
                Room = room,
                Title = room.Title,
                Members = room.Members.ToList()
            };

            return roomConversationStatus;
        }

        /// <summary>
        /// Sets only the room, so Title and Members stay null.
        /// </summary>
        public static RoomConversationStatus CreateForConnectPro(Room room, User member, DateTime eventDate)
        {
            var roomConversationStatus = new RoomConversationStatus(user: member, lastEventDate: eventDate)
            {
                Room = room
            };

            return roomConversationStatus;
        }

        public virtual ICollection<User> Members { get; private set; }
        public virtual Room Room { get; private set; }
        public string Title { get; private set; }

        /// <summary>
        /// Syncs the title and members from Room by comparing user Ids. Ids in the room but not
        /// stored are added, and stored Ids missing from the room are removed. Example: stored
        /// {1,2} and room {2,3} adds 3 and removes 1.
        /// </summary>
        public void UpdateRoomDetails()
        {
            Title = Room.Title;

            var currentMemberIds = Members.Select(x => x.Id).ToList();
            var newMemberIds = Room.Members.Select(x => x.Id).ToList();

            var memberIdsToAdd = newMemberIds.Except(currentMemberIds);
            var memberIdsToRemove = currentMemberIds.Except(newMemberIds);

            Room.Members.Where(x => memberIdsToAdd.Contains(x.Id))
                .ToList()
                .ForEach(newMember => Members.Add(newMember));
            // ToList collects the matches before removing any, so Members is not changed while it
            // is being enumerated.
            Members.Where(x => memberIdsToRemove.Contains(x.Id))
                .ToList()
                .ForEach(removedMember => Members.Remove(removedMember));
        }
    }
}
