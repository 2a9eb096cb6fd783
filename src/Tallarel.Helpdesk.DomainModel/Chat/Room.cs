/*
 * Base chat room holding a manager, a title, the member set and an event log seeded with one
 * UserAddedEvent per distinct participant. The manager is included in Members and in the seeded
 * events even when members is null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Tallarel.Helpdesk.DomainModel.Chat.RoomEvents;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.DomainModel.Chat
{
    public class Room : IEntity<Guid>
    {
        public Room(User manager, string title, List<User> members)
            : this()
        {
            Manager = manager;
            Title = title;
            Deleted = false;
            Members = InitializeMembers(manager, members);
            Events = InitializeRoomEvents(manager, members);
        }
        protected Room()
        {
            Id = Guid.NewGuid();
        }
        public bool Deleted { get; internal set; }
        public virtual ICollection<RoomEvent> Events { get; protected set; }
        public Guid Id { get; protected set; }
        public virtual User Manager { get; protected internal set; }
        public virtual ICollection<User> Members { get; protected internal set; }
        public string Title { get; protected internal set; }

        private List<User> InitializeMembers(User manager, IList<User> members)
        {
            if (members == null)
            {
                return new List<User> { manager };
            }

            // The manager is added to the caller's own list, so the list passed in is changed.
            // Distinct removes the duplicate when the manager was already a member.
            members.Add(manager);
            return members.Distinct().ToList();
        }
        private List<RoomEvent> InitializeRoomEvents(User manager, List<User> members)
        {
            var users = new List<User> { manager };
            if (members != null)
            {
                users.AddRange(members);
            }

            // By now members already holds the manager from InitializeMembers. Example: manager M
            // and members [A, M] give users M, A, M, which Distinct cuts to M and A, so two events
            // are created.
            return new List<RoomEvent>(users.Distinct().Select(m => new UserAddedEvent(this, m)).ToArray());
        }
    }
}
