/*
 * Chat room shapes. BaseRoom is serialized through a "type" discriminator mapped to ChatRoom and
 * ComplaintRoom, and each of these fixes its RoomType through the protected constructor.
 * ComplaintRoom adds the complainant, a room status and the current and resolving issue events.
 * ComplaintRoomWithIssue repeats the complaint room members as a flat class outside that
 * hierarchy, so it has no discriminator converter, and there CurrentIssue is required.
 */
using Tallarel.Helpdesk.RestModels.Resources.Chat.RoomEvents;
using Tallarel.Helpdesk.DomainModel.Chat;
using Tallarel.HelpDesk.Domain.Model.Users.Rest;
using Newtonsoft.Json;
using NJsonSchema.Converters;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.Resources.Chat
{
    [JsonInheritanceConverter(typeof(BaseRoom), "type")]
    [JsonInheritance("ChatRoom", typeof(ChatRoom))]
    [JsonInheritance("ComplaintRoom", typeof(ComplaintRoom))]
    public abstract class BaseRoom
    {
        protected BaseRoom(RoomType type)
        {
            Type = type;
        }

        [Required]
        public RoomType Type { get; }

        [Required]
        public Guid Id { get; set; }

        [Required]
        public User Manager { get; set; }

        [Required]
        public IEnumerable<User> Members { get; set; }

        [Required]
        public string Title { get; set; }
    }

    public class ChatRoom : BaseRoom
    {
        public ChatRoom() : base(RoomType.ChatRoom)
        {
        }
    }

    public class ComplaintRoom : BaseRoom
    {
        public ComplaintRoom() : base(RoomType.ComplaintRoom)
        {
        }

        [Required]
        public User Complainant { get; set; }

        /// <summary>
        /// A DateTime? marked [Required]: null fails validation, and being nullable lets a missing
        /// value show as null rather than DateTime.MinValue.
        /// </summary>
        [Required]
        public DateTime? LastEventDate { get; set; }

        [Required]
        public ComplaintRoomStatus RoomStatus { get; set; }
        public IssueCreatedEvent CurrentIssue { get; set; }
        public IssueResolvedEvent ResolvedBy { get; set; }
    }

    public class ComplaintRoomWithIssue
    {
        /// <summary>
        /// Expression-bodied and get-only, so it always returns ComplaintRoom, and an incoming
        /// value has no setter to reach.
        /// </summary>
        [Required]
        public RoomType Type => RoomType.ComplaintRoom;

        [Required]
        public Guid Id { get; set; }

        [Required]
        public User Manager { get; set; }

        [Required]
        public IEnumerable<User> Members { get; set; }

        [Required]
        public string Title { get; set; }

        [Required]
        public User Complainant { get; set; }

        [Required]
        public DateTime? LastEventDate { get; set; }

        [Required]
        public ComplaintRoomStatus RoomStatus { get; set; }

        [Required]
        public IssueCreatedEvent CurrentIssue { get; set; }
        public IssueResolvedEvent ResolvedBy { get; set; }
    }
}
