/*
 * Builds an automatic reply to an incoming email. The base template renders the template named
 * below, using the settings read once in the constructor, and tags the result as auto-replied.
 * Produce then links the reply to the incoming message, and GetAddressee addresses it to that
 * message's sender.
 */
using Tallarel.Helpdesk.DomainCore.Email;
using Tallarel.Helpdesk.DomainCore.Email.Message;
using Tallarel.Helpdesk.Settings;
using System.Net.Mail;

namespace Tallarel.Helpdesk.Email.Templates
{
    public class CannotCreateTicketResponseTemplate :
        AEmailTemplate<CannotCreateTicketResponseTemplate.TemplateData>,
        ICannotCreateTicketResponseTemplate
    {
        protected override string TemplateName => "CANNOT_CREATE_TICKET_RESPONSE";

        public CannotCreateTicketResponseTemplate(IResourceAccessor resourceAccessor,
                                                  ISettingsService settingsService) :
            base(resourceAccessor, settingsService.Get(), AutoSubmitted.AutoReplied)
        {
        }

        public override OutgoingEmailMessage Produce(TemplateData input)
        {
            var outgoingMessage = base.Produce(input);

            // This replaces any InReplyTo list with the single id of the incoming message, so the
            // reply refers to exactly that message.
            outgoingMessage.InReplyTo = new[] {input.IncomingEmail.MessageId};

            return outgoingMessage;
        }

        protected override MailAddress GetAddressee(TemplateData data)
        {
            // MailAddress throws if From is null, empty or malformed, so such an incoming message
            // gives an exception here instead of an addressee.
            return new MailAddress(data.IncomingEmail.From);
        }

        public class TemplateData : ATemplateData
        {
            public IncomingEmailMessage IncomingEmail;
        }
    }
}
