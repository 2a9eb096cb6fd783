/*
 * Produces a message from superadmin notification data. The constraint limits the input to
 * SuperadminNotificationTemplateData or its subclasses.
 */
using Tallarel.Helpdesk.DomainCore.Email.Message;
using Tallarel.Helpdesk.Email.Templates.SuperadminNotification;

namespace Tallarel.Helpdesk.Email.Templates.SuperadminNotification
{
    public interface ISuperadminNotificationTemplate<TTemplateData>
        where TTemplateData : SuperadminNotificationTemplateData
    {
        OutgoingEmailMessage Produce(TTemplateData input);
    }
}
