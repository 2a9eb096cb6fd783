/*
 * A domain event describing an email to send: the recipient addresses, the subject and the
 * content, all set once at construction.
 */
using System.Collections.Generic;
using Tallarel.HelpDesk.Domain.Model.EventBus;

namespace Tallarel.Helpdesk.Automations.DomainEvents
{
    public class AutomationActionSendEmail : IDomainEvent
    {
        public AutomationActionSendEmail(IEnumerable<string> toAddresses, string subject, string content)
        {
            // The recipient sequence is kept by reference, so later changes to it show through the
            // event.
            ToAddresses = toAddresses;
            Subject = subject;
            Content = content;
        }

        public string Content { get; private set; }

        public string Subject { get; private set; }

        public IEnumerable<string> ToAddresses { get; private set; }
    }
}
