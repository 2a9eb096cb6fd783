/*
 * Turns an automation's send-email action into outgoing messages, one for each target address, all
 * with the same subject and content. One template instance and the helpdesk name are prepared in
 * the constructor and reused for every message.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using Tallarel.Helpdesk.Automations.DomainEvents;
using Tallarel.Helpdesk.DomainCore.Email;
using Tallarel.Helpdesk.DomainCore.Email.Message;
using Tallarel.Helpdesk.Settings;

namespace Tallarel.Helpdesk.Email.Templates
{
    public class AutomationActionNotificationGenerator
    {
        private readonly AutomationActionTemplate _template;

        private readonly string _helpdeskName;

        public AutomationActionNotificationGenerator ( IResourceAccessor resourceAccessor, NVisionSettings settings )
        {
            _template = new AutomationActionTemplate(resourceAccessor, settings);

            _helpdeskName = settings.Appearance.HelpdeskName;
        }

        public IEnumerable<OutgoingEmailMessage> GenerateMessages( AutomationActionSendEmail data )
        {
            // Select is lazy, so messages are produced only when the result is enumerated, and
            // again on each enumeration. A malformed address throws FormatException at that point.
            return data.ToAddresses.Select(addressee => _template.Produce(new AutomationActionTemplate.TempalteData
            {
                To = new MailAddress( addressee ),
                Subject = data.Subject, 
                Content = data.Content,
                HelpdeskName = _helpdeskName
            }));
        }
    }
}
