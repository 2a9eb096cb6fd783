/*
 * Abstract base for chat-room events. It gives each event a fresh Id and a creation time from
 * SystemTime.UtcNow, and holds the room plus optional sender, ticket and the issue event that
 * resolved it.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using Tallarel.Core.Domain.Model.Utils.Time;
using Tallarel.Helpdesk.DomainModel.Files;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Chat.RoomEvents;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.DomainModel.Chat
{
    public abstract class RoomEvent : IEntity<Guid>
    {
        /// <summary>
        /// Chains to the parameterless constructor first, so Id and time are set. The room must be
        /// non-null because its Id is read.
        /// </summary>
        protected RoomEvent(Room room) : this()
        {
            Room = room;
            RoomId = room.Id;
        }

        protected RoomEvent()
        {
            Id = Guid.NewGuid();
            CreationDate = SystemTime.UtcNow;
        }

        public DateTime CreationDate { get; protected internal set; }

        public Guid Id { get; protected set; }

        public Guid RoomId { get; protected set; }

        public virtual Room Room { get; protected set; }
        public virtual User Sender { get; protected set; }
        public virtual Ticket Ticket { get; protected set; }
        /// <summary>
        /// Publicly settable. IssueResolvedEvent writes this on the event it resolves.
        /// </summary>
        public virtual BaseIssueEvent ResolvedBy { get; set; }
    }
}
