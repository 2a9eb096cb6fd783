/*
 * Queue entry holding one outgoing email as serialized text, with a new Guid id and a UTC creation
 * time that sets its place in the queue; the protected parameterless constructor serves loading
 * from storage.
 */
namespace Tallarel.Helpdesk.Email.LocalEmail
{
    using System;

    using Tallarel.Helpdesk.DomainCore;
    using Tallarel.nVision.Web.DomainCore;

    public class LocalEmailMessage : IEntity<Guid>
    {
        public LocalEmailMessage(string serailizedOutgoingEmail)
        {
            this.OutgoingEmail = serailizedOutgoingEmail;
            this.CreationDate = DateTime.UtcNow;
            this.Id = Guid.NewGuid();
        }

        protected LocalEmailMessage()
        {
        }

        public virtual Guid Id { get; protected set; }

        public virtual string OutgoingEmail { get; protected set; }

        public virtual DateTime CreationDate { get; protected set; }
    }
}
