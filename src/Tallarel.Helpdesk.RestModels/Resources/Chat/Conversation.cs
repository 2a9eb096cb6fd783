/*
 * Polymorphic conversation shapes for JSON. The NJsonSchema inheritance converter on the base
 * reads and writes a "type" discriminator, mapping "PrivateConversation" and "RoomConversation" to
 * the two subclasses. Each subclass passes its own ConversationType to the protected constructor,
 * so Type is fixed at construction and has no setter.
 */
using Tallarel.HelpDesk.Domain.Model.Users.Rest;
using Newtonsoft.Json;
using NJsonSchema.Converters;
using System.Collections.Generic;
using System;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.Resources.Chat
{
    [JsonInheritanceConverter(typeof(Conversation), "type")]
    [JsonInheritance("PrivateConversation", typeof(PrivateConversation))]
    [JsonInheritance("RoomConversation", typeof(RoomConversation))]
    public abstract class Conversation
    {
        protected Conversation(ConversationType type)
        {
            Type = type;
        }

        [Required]
        public bool IsActive { get; set; }

        [Required]
        public DateTime LastEventDate { get; set; }

        /// <summary>
        /// Get-only and set by the subclass constructor: on reading JSON the converter picks the
        /// subclass from the discriminator, and that constructor supplies the value.
        /// </summary>
        [Required]
        public ConversationType Type { get; }
    }

    public class PrivateConversation : Conversation
    {
        public PrivateConversation() : base(ConversationType.PrivateConversation)
        {
        }

        [Required]
        public bool HasUnreadMessages { get; set; }

        [Required]
        public User Interlocutor { get; set; }
    }

    public class RoomConversation : Conversation
    {
        public RoomConversation() : base(ConversationType.RoomConversation)
        {
        }

        [Required]
        public bool HasUnreadEvents { get; set; }

        [Required]
        public BaseRoom Room { get; set; }

        [Required]
        public IEnumerable<User> Members { get; set; }

        [Required]
        public Guid RoomId { get; set; }

        [Required]
        public string Title { get; set; }
    }
}
