/*
 * Abstract base for the incoming and outgoing mail classes, holding shared fields: a required id
 * and subject, optional content, and the InReplyTo and References string lists.
 */
using System.Collections.Generic;
using JetBrains.Annotations;

namespace Tallarel.Helpdesk.DomainCore.Email.Message
{
    public abstract class AEmailMessage
    {
        [NotNull]
        public string MessageId { get; set; }

        [NotNull]
        public string Subject { get; set; }

        public string Content { get; set; }

        public IEnumerable<string> InReplyTo { get; set; }

        public IEnumerable<string> References { get; set; }        
    }
}
