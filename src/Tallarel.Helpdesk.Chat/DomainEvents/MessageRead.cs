/*
 * Records that a private message was read, as a chat domain event. Only the message id, the
 * receiver's user id and the origin are kept, rather than the message itself. The parameterless
 * constructor leaves all three at their defaults.
 */
using System;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.DomainModel.Chat;
using Tallarel.Helpdesk.DomainModel.DomainEvents;
using Tallarel.HelpDesk.Domain.Interface.Chat;
using Tallarel.HelpDesk.Domain.Model.EventBus;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.Helpdesk.Chat.DomainEvents
{
    public class MessageRead : IChatDomainEvent
    {
        public MessageRead() { }
        public MessageRead(PrivateMessage message, OriginSnapshot origin)
        {
            // The guard runs before any member of message is read, and its exception is built only
            // through the lambda passed in.
            Require.NotEmpty(message, () => new ArgumentNullException<PrivateMessage>("Message is null"));

            MessageId = message.Id;
            // UserId holds the receiver's id; the sender is not recorded.
            UserId = message.Receiver.Id;
            Origin = origin;
        }

        public Guid MessageId { get; private set; }

        public OriginSnapshot Origin { get; private set; }

        public Int32 UserId { get; private set; }
    }
}
