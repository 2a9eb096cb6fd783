/*
 * A domain event describing an email to send, like AutomationActionSendEmail, with the ids of the
 * automation and ticket it belongs to added.
 */
using System;
using System.Collections.Generic;
using Tallarel.HelpDesk.Domain.Model.EventBus;

namespace Tallarel.Helpdesk.Automations.DomainEvents
{
    public class AutomationActionSendEmailWithFooter : IDomainEvent
    {
        public AutomationActionSendEmailWithFooter(IEnumerable<string> toAddresses, string subject, string content, Guid automationId, Guid ticketId)
        {
            ToAddresses = toAddresses;
            Subject = subject;
            Content = content;
            AutomationId = automationId;
            TicketId = ticketId;
        }

        /// <summary>
        /// Unlike the email fields, which are get-only and fixed at construction, the two ids have
        /// public setters and can be changed after the event is created.
        /// </summary>
        public Guid AutomationId { get; set; }

        public string Content { get; }

        public string Subject { get; }

        public Guid TicketId { get; set; }

        public IEnumerable<string> ToAddresses { get; }
    }
}
