/*
 * Builds the TICKET_CREATED email, flagged auto-replied, and sends it to the requester of the
 * newly created ticket. TemplateData carries the creation event, a ticket link and the helpdesk
 * name taken from settings. The template supplies only its name and the addressee to the base
 * template.
 */
using System;
using System.Net.Mail;
using Tallarel.Helpdesk.DomainCore.Email;
using Tallarel.Helpdesk.DomainCore.Email.Message;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.Settings;

namespace Tallarel.Helpdesk.Email.Templates
{
    public class AfterTicketCreatedTemplate: AEmailTemplate<AfterTicketCreatedTemplate.TemplateData>
    {
        protected override string TemplateName
        {
            get { return "TICKET_CREATED"; }
        }

        /// <summary>
        /// Settings are read once here, so later changes to them are not seen by this instance.
        /// </summary>
        public AfterTicketCreatedTemplate ( IResourceAccessor resourceAccessor,
                                            ISettingsService settingsService
            )
            : base ( resourceAccessor, settingsService.Get(), AutoSubmitted.AutoReplied )
        {
            
        }


        protected override MailAddress GetAddressee(TemplateData templateData)
        {
            var user = templateData.TicketCreatedEvent.Ticket.Requester;
            // The MailAddress constructor throws FormatException if the requester's email is not a
            // valid address.
            return new MailAddress(user.Email, user.FullName);
        }

        public class TemplateData: ATemplateData
        {
            public TicketCreatedEvent TicketCreatedEvent { get; set; }
            public Uri TicketUrl { get; set; }

            /// <summary>
            /// HelpdeskName is copied out of settings when the data is built, not read later.
            /// </summary>
            public TemplateData( TicketCreatedEvent ticketCreatedEvent, NVisionSettings settings, Uri ticketUrl )
            {
                TicketCreatedEvent = ticketCreatedEvent;
                HelpdeskName = settings.Appearance.HelpdeskName;
                TicketUrl = ticketUrl;    
            }
        }
    }

    /// <summary>
    /// Common base that gives every template's data the helpdesk name.
    /// </summary>
    public abstract class ATemplateData
    {
        public string HelpdeskName { get; set; }
    }
}
