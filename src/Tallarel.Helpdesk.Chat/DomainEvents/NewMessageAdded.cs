/*
 * Turns a newly added private message into a flat chat domain event. It carries the message id,
 * the sender and receiver ids, the message type, the origin and a shortened copy of the text. Only
 * the ids and strings are copied, not the message object.
 */
using System;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.DomainModel.Chat;
using Tallarel.Helpdesk.DomainModel.Chat.PrivateMessages;
using Tallarel.Helpdesk.DomainModel.DomainEvents;
using Tallarel.HelpDesk.Domain.Interface.Chat;
using Tallarel.HelpDesk.Domain.Model.EventBus;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.Helpdesk.Chat.DomainEvents
{
    public class NewMessageAdded : IChatDomainEvent
    {
        public NewMessageAdded() { }
        public NewMessageAdded(PrivateMessage message, OriginSnapshot origin)
        {
            Require.NotEmpty(message, () => new ArgumentNullException<PrivateMessage>("Message is null"));

            Id = message.Id;
            Sender = message.Sender.Id;
            Receiver = message.Receiver.Id;
            Origin = origin;
            MessageType = message.MessageType;
            // The content is kept only when MessageType equals "Message" exactly, which is a
            // case-sensitive string comparison. That message is then cast to ConversationMessage,
            // and the cast throws InvalidCastException if the object is of another class. Every
            // other type gets an empty string. The text is cut to
            // PrivateMessageHelper.ConversationContentTruncateLength.
            Content = message.MessageType == "Message" ? PrivateMessageHelper.Truncate(((ConversationMessage)message).Content, PrivateMessageHelper.ConversationContentTruncateLength) : string.Empty;
        }

        public string Content { get; private set; }

        public Guid Id { get; private set; }

        public string MessageType { get; private set; }

        public OriginSnapshot Origin { get; private set; }

        public Int32 Receiver { get; private set; }

        public Int32 Sender { get; private set; }
    }
}
