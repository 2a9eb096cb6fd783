/*
 * Automation email data extended with footer values: the automation name, ticket assignee and
 * requester names, display id and title, a ticket link and the ticket object itself.
 */
using Tallarel.Helpdesk.Email.TemplateProcessors;
using Tallarel.Helpdesk.DomainModel.Tickets;
using System;

namespace Tallarel.Helpdesk.Email.Templates.Automations
{
    public class AutomationEmailActionTemplateFooterData : AutomationEmailActionTemplateData
    {
        public string FooterAutomationName { get; set; }
        public string FooterTicketAssigneeName { get; set; }
        public int FooterTicketDisplayId { get; set; }
        public string FooterTicketRequesterName { get; set; }
        public string FooterTicketTitle { get; set; }
        public Uri TicketUrl { get; set; }
        public Ticket Ticket { get; set; }
    }
}
