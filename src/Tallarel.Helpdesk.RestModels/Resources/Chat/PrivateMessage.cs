/*
 * Private chat message shapes serialized polymorphically. The converter on PrivateMessage uses a
 * "type" property, mapping "Message" to a text message with attachments and "FileTransferMessage"
 * to a file transfer record. The protected constructor takes the subclass's PrivateMessageType and
 * stores it in the get-only Type, so every concrete instance reports its own kind.
 */
using Tallarel.Helpdesk.RestModels.Resources.Files;
using Tallarel.HelpDesk.Domain.Model.Users.Rest;
using Newtonsoft.Json;
using NJsonSchema.Converters;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.Resources.Chat
{
    [JsonInheritanceConverter(typeof(PrivateMessage), "type")]
    [JsonInheritance("Message", typeof(Message))]
    [JsonInheritance("FileTransferMessage", typeof(FileTransferMessage))]
    public abstract class PrivateMessage
    {
        protected PrivateMessage(PrivateMessageType type)
        {
            Type = type;
        }

        [Required]
        public Guid Id { get; set; }

        [Required]
        public DateTime CreationDate { get; set; }

        [Required]
        public PrivateMessageType Type { get; }

        [Required]
        public User User { get; set; }
    }

    public class FileTransferMessage : PrivateMessage
    {
        public FileTransferMessage() : base(PrivateMessageType.FileTransferMessage)
        {
        }

        [Required]
        public string FileName { get; set; }

        /// <summary>
        /// Declared as long, so values past int.MaxValue still fit.
        /// </summary>
        [Required]
        public long FileSize { get; set; }

        [Required]
        public Guid FileStreamId { get; set; }

        [Required]
        public string State { get; set; }
    }

    public class Message : PrivateMessage
    {
        public Message() : base(PrivateMessageType.Message)
        {
        }

        [Required]
        public string Content { get; set; }

        [Required]
        public bool IsRead { get; set; }

		/// <summary>
		/// An empty list passes [Required], but a null list fails it.
		/// </summary>
		[Required]
		public List<File> Attachments { get; set; }
	}
}
