/*
 * Builds an automatic reply addressed to the sender of an incoming email. The base template
 * renders the template named below with the settings read once at construction and tags the result
 * as auto-replied. Produce then sets InReplyTo to the incoming message's id, and GetAddressee
 * parses the sender address from the incoming message.
 */
using Tallarel.Helpdesk.DomainCore.Email;
using Tallarel.Helpdesk.DomainCore.Email.Message;
using Tallarel.Helpdesk.Settings;
using System.Net.Mail;

namespace Tallarel.Helpdesk.Email.Templates
{
    public class SenderIsNotAValidUserResponseTemplate :
        AEmailTemplate<SenderIsNotAValidUserResponseTemplate.TemplateData>,
        ISenderIsNotAValidUserResponseTemplate
    {
        protected override string TemplateName => "SENDER_IS_NOT_A_VALID_USER_RESPONSE";

        public SenderIsNotAValidUserResponseTemplate(
            IResourceAccessor resourceAccessor,
            ISettingsService settingsService) : base(resourceAccessor, settingsService.Get(), AutoSubmitted.AutoReplied)
        {
        }

        public override OutgoingEmailMessage Produce(TemplateData input)
        {
            var outgoingMessage = base.Produce(input);

            // This overwrites InReplyTo with exactly one id, the incoming message's, whatever the
            // base template set.
            outgoingMessage.InReplyTo = new[] {input.IncomingMessage.MessageId};

            return outgoingMessage;
        }

        protected override MailAddress GetAddressee(TemplateData data)
        {
            // A missing or malformed From address makes MailAddress throw here.
            return new MailAddress(data.IncomingMessage.From);
        }

        public class TemplateData : ATemplateData
        {
            public IncomingEmailMessage IncomingMessage;
        }
    }
}
