/*
 * Room event shapes. RoomEvent is serialized through a "type" discriminator that lists nine event
 * names, each mapped to a class in the RoomEvents namespace. Each subclass passes its
 * RoomEventType to the protected constructor, so Type is fixed at construction. The issue events
 * link to one another: a created event can hold ResolvedBy and ClosedBy events, and a reopen event
 * holds a CreatedEvent and an optional ResolvedBy.
 */
using Tallarel.Helpdesk.RestModels.Resources.Files;
using Tallarel.HelpDesk.Domain.Model.Users.Rest;
using Newtonsoft.Json;
using NJsonSchema.Converters;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Tallarel.Helpdesk.DomainModel.Chat.RoomEvents;

namespace Tallarel.Helpdesk.RestModels.Resources.Chat
{
    [JsonInheritanceConverter(typeof(RoomEvent), "type")]
    [JsonInheritance("MessageEvent", typeof(RoomEvents.MessageEvent))]
    [JsonInheritance("TitleChangedEvent", typeof(RoomEvents.TitleChangedEvent))]
    [JsonInheritance("ManagerChangedEvent", typeof(RoomEvents.ManagerChangedEvent))]
    [JsonInheritance("UserAddedEvent", typeof(RoomEvents.UserAddedEvent))]
    [JsonInheritance("UserLeftEvent", typeof(RoomEvents.UserLeftEvent))]
    [JsonInheritance("IssueCreatedEvent", typeof(RoomEvents.IssueCreatedEvent))]
    [JsonInheritance("IssueReopenEvent", typeof(RoomEvents.IssueReopenEvent))]
    [JsonInheritance("IssueResolvedEvent", typeof(RoomEvents.IssueResolvedEvent))]
    [JsonInheritance("IssueClosedEvent", typeof(RoomEvents.IssueClosedEvent))]
    public abstract class RoomEvent
    {
        protected RoomEvent(RoomEventType type)
        {
            Type = type;
        }

        [Required]
        public Guid Id { get; set; }

        [Required]
        public DateTime CreationDate { get; set; }

        [Required]
        public Guid RoomId { get; set; }

        [Required]
        public RoomEventType Type { get; }
    }
}

namespace Tallarel.Helpdesk.RestModels.Resources.Chat.RoomEvents
{
    public class IssueClosedEvent : RoomEvent
    {
        public IssueClosedEvent() : base(RoomEventType.IssueClosedEvent)
        {
        }

        [Required]
        public int IssueDisplayId { get; set; }

        [Required]
        public User User { get; set; }
    }

    public class IssueCreatedEvent : RoomEvent
    {
        public IssueCreatedEvent() : base(RoomEventType.IssueCreatedEvent)
        {
        }

        [Required]
        public string Content { get; set; }

        [Required]
        public int IssueDisplayId { get; set; }

        [Required]
        public bool IsRead { get; set; }

        [Required]
        public User User { get; set; }

        [Required]
        public List<File> Attachments { get; set; }
        /// <summary>
        /// Has no [Required] mark, so a created event without a resolved event is valid.
        /// </summary>
        public IssueResolvedEvent ResolvedBy { get; set; }
        /// <summary>
        /// Also optional; it may be null independently of ResolvedBy.
        /// </summary>
        public IssueClosedEvent ClosedBy { get; set; }
    }

    public class IssueReopenEvent : RoomEvent
    {
        public IssueReopenEvent() : base(RoomEventType.IssueReopenEvent)
        {
        }

        [Required]
        public bool IsRead { get; set; }

        [Required]
        public User User { get; set; }

        /// <summary>
        /// Nests a full created event, which may itself nest resolved and closed events, so the
        /// payload grows with each link.
        /// </summary>
        [Required]
        public IssueCreatedEvent CreatedEvent { get; set; }
        public IssueResolvedEvent ResolvedBy { get; set; }
    }

    public class IssueResolvedEvent : RoomEvent
    {
        public IssueResolvedEvent() : base(RoomEventType.IssueResolvedEvent)
        {
        }

        [Required]
        public int IssueDisplayId { get; set; }

        [Required]
        public bool IsRead { get; set; }

        [Required]
        public User User { get; set; }

        [Required]
        public bool NeedUserConfirmation { get; set; }
    }
}
