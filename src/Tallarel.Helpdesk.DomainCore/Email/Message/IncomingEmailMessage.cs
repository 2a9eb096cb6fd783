/*
 * Received mail adds a required sender and optional attachments; each nested Attachment holds its
 * filename, content type and content as strings, all marked not-null.
 */
using System.Collections.Generic;
using JetBrains.Annotations;

namespace Tallarel.Helpdesk.DomainCore.Email.Message
{
    public class IncomingEmailMessage : AEmailMessage
    {
        [NotNull]
        public string From { get; set; }

        public IEnumerable<Attachment> Attachments { get; set; }

        public class Attachment
        {
            [NotNull]
            public string Filename { get; set; }

            [NotNull]
            public string Content { get; set; }

            [NotNull]
            public string ContentType { get; set; }
        }
    }
}
