/*
 * Search result shapes for chat, in two polymorphic families: private messages and room events,
 * each serialized through a "type" discriminator. Private results reuse PrivateMessageType and the
 * names "Message" and "FileTransferMessage". Room results use a separate RoomEventSearchResultType
 * with "MessageEvent" and "IssueCreatedEvent". Unlike the full message and event shapes, results
 * hold Id as a string and keep only a short field such as Content or FileName.
 */
using Tallarel.HelpDesk.Domain.Model.Users.Rest;
using Newtonsoft.Json;
using NJsonSchema.Converters;
using System;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.Resources.Chat.RoomEvents
{
    [JsonInheritanceConverter(typeof(PrivateMessageSimpleSearchResult), "type")]
    [JsonInheritance("Message", typeof(ConversationMessageSimpleSearchResult))]
    [JsonInheritance("FileTransferMessage", typeof(FileTransferSimpleSearchResult))]
    public abstract class PrivateMessageSimpleSearchResult
    {
        protected PrivateMessageSimpleSearchResult(PrivateMessageType type)
        {
            Type = type;
        }

        [Required]
        public DateTime CreationDate { get; set; }

        /// <summary>
        /// Held as a string, unlike the Guid Id on PrivateMessage.
        /// </summary>
        [Required]
        public string Id { get; set; }

        [Required]
        public PrivateMessageType Type { get; }

        [Required]
        public User User { get; set; }
    }

    public class ConversationMessageSimpleSearchResult : PrivateMessageSimpleSearchResult
    {
        public ConversationMessageSimpleSearchResult() : base(PrivateMessageType.Message)
        {
        }

        [Required]
        public string Content { get; set; }
    }
    public class FileTransferSimpleSearchResult : PrivateMessageSimpleSearchResult
    {
        public FileTransferSimpleSearchResult() : base(PrivateMessageType.FileTransferMessage)
        {
        }

        [Required]
        public string FileName { get; set; }
    }

    [JsonInheritanceConverter(typeof(RoomEventSearchResult), "type")]
    [JsonInheritance("MessageEvent", typeof(RoomMessageSearchResult))]
    [JsonInheritance("IssueCreatedEvent", typeof(IssueCreatedSearchResult))]
    public abstract class RoomEventSearchResult
    {
        protected RoomEventSearchResult(RoomEventSearchResultType type)
        {
            Type = type;
        }

        [Required]
        public RoomEventSearchResultType Type { get; }

        /// <summary>
        /// Content sits on the base, so both room result kinds carry text, issue results included.
        /// </summary>
        [Required]
        public string Content { get; set; }

        [Required]
        public DateTime CreationDate { get; set; }

        [Required]
        public string Id { get; set; }

        [Required]
        public Guid RoomId { get; set; }

        [Required]
        public User User { get; set; }
    }
    public class RoomMessageSearchResult : RoomEventSearchResult
    {
        public RoomMessageSearchResult() : base(RoomEventSearchResultType.MessageEvent)
        {
        }
    }
    public class IssueCreatedSearchResult : RoomEventSearchResult
    {
        public IssueCreatedSearchResult() : base(RoomEventSearchResultType.IssueCreatedEvent)
        {
        }

        [Required]
        public int IssueDisplayId { get; set; }
        /// <summary>
        /// Nullable and not [Required], so a result without a resolve date is valid.
        /// </summary>
        public DateTime? ResolveDate { get; set; }
    }
}
