/*
 * Contract for building e-mails from template data of one type. Each call picks the template type
 * and may pass an optional notification type.
 */
using Tallarel.Core.Domain.Model.Utils.Email.Template;
using Tallarel.Helpdesk.DomainModel.Notifications;
using Tallarel.HelpDesk.Domain.Model.Utils.Email;
using ATemplateData = Tallarel.HelpDesk.Domain.Model.Utils.Email.ATemplateData;

namespace Tallarel.HelpDesk.Domain.Interface.Utils.Emails
{
    public interface IHDEmailGenerator<TTemplateData> where TTemplateData : ATemplateData
    {
        void Process<TTemplate>(TTemplateData input, NotificationType? notiType = null) where TTemplate : IEmailTemplate<TTemplateData>;
    }
}
