/*
 * Base for notifications. The constructor assigns a new Id and a UTC creation time, marks the
 * notification unread, and records its subject, type, importance and recipient. Subclasses fix the
 * subject, and usually the type and importance, then add their own data.
 */
using System;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.DomainModel.Notifications
{
    public abstract class Notification : IEntity<Guid>
    {
        protected Notification(NotificationSubjectType subjectType, NotificationType type, ImportanceType importanceType,
            User recipient)
        {
            Id = Guid.NewGuid();
            CreationDate = DateTime.UtcNow;
            IsRead = false;
            Subject = subjectType;
            Type = type;
            ImportanceType = importanceType;
            Recipient = recipient;
            // recipient is dereferenced here, so it must be non-null. RecipientId matches
            // Recipient only at construction, because RecipientId stays publicly settable
            // afterwards.
            RecipientId = recipient.Id;
        }

        protected Notification()
        {
        }

        public DateTime CreationDate { get; private set; }

        public Guid Id { get; private set; }

        public ImportanceType ImportanceType { get; private set; }

        public bool IsRead { get; set; }

        public virtual User Recipient { get; private set; }

        public int RecipientId { get; set; }

        public NotificationSubjectType Subject { get; private set; }

        public NotificationType Type { get; private set; }
    }
}
