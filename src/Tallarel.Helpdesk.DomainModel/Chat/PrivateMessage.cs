/*
 * Abstract base for direct messages between two users. It records sender and receiver both as
 * navigation properties and as integer Ids, with a UTC creation time and a MessageType string set
 * by each subclass.
 */
using System;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.DomainModel.Chat
{
    public abstract class PrivateMessage : IEntity<Guid>
    {
        protected PrivateMessage(User sender, User receiver)
            : this()
        {
            Id = Guid.NewGuid();
            CreationDate = DateTime.UtcNow;
            Sender = sender;
            // A null sender or receiver gives Id 0 instead of throwing.
            SenderId = sender?.Id ?? 0;
            Receiver = receiver;
            ReceiverId = receiver?.Id ?? 0;
        }

        protected PrivateMessage()
        {
        }

        public DateTime CreationDate { get; private set; }

        public Guid Id { get; private set; }

        public int ReceiverId { get; private set; }

        public int SenderId { get; private set; }

        public virtual User Receiver { get; protected set; }

        public virtual User Sender { get; protected set; }

        public abstract string MessageType { get; }
    }
}
