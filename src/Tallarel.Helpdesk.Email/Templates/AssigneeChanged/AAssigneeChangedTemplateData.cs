/*
 * Shared data for assignee-change emails: ticket details, a link, and an explicit recipient
 * address, plus a simple holder for an assignee's name.
 */
using System;
using System.Net.Mail;

namespace Tallarel.Helpdesk.Email.Templates.AssigneeChanged
{
    public class AssigneeTemplateData
    {
        public string Name { get; set; }
    }

    public abstract class AAssigneeChangedTemplateData : ATemplateData
    {
        public int TicketDisplayId { get; set; }
        public string TicketSubject { get; set; }
        public string TicketDescription { get; set; }
        public Uri TicketUrl { get; set; }
        /// <summary>
        /// The recipient is set by whoever builds the data, and the templates send to it as given.
        /// </summary>
        public MailAddress Addressee { get; set; }
    }
}
