/*
 * Gates e-mail sending on notification settings: Process asks CanSend about the optional
 * notification type and only on approval hands the same input and template type to the wrapped
 * generator. A refused e-mail is dropped without a return value or exception.
 */
using Tallarel.Core.Domain.Interface.Utils.Email;
using Tallarel.Core.Domain.Model.Utils.Email.Template;
using Tallarel.HelpDesk.Domain.Interface.Settings;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;
using Tallarel.HelpDesk.Domain.Model.Utils.Email;
using ATemplateData = Tallarel.HelpDesk.Domain.Model.Utils.Email.ATemplateData;
using Tallarel.Helpdesk.DomainModel.Notifications;

namespace Tallarel.HelpDesk.App.Service.Utils.Email {
    /// <summary>
    /// Wraps the core generator and drops the e-mail when notification settings forbid its type.
    /// </summary>
    public class HDEmailGenerator<TTemplateData> : IHDEmailGenerator<TTemplateData>
        where TTemplateData : ATemplateData {
        private readonly INotificationSettingsService _notificationSettingsService;
        /// <summary>
        /// Does all template processing; this class adds no preparation of the input.
        /// </summary>
        private readonly IEmailGenerator<TTemplateData> _coreGenerator;


        public HDEmailGenerator(IEmailGenerator<TTemplateData> coreGenerator, INotificationSettingsService notificationSettingsService) {
            _coreGenerator = coreGenerator;
            _notificationSettingsService = notificationSettingsService;
        }

        /// <summary>
        /// Callers that omit notiType skip the settings check entirely.
        /// </summary>
        public void Process<TTemplate>(TTemplateData input, NotificationType? notiType = null)
            where TTemplate : IEmailTemplate<TTemplateData> {
            // When sending is refused the method just returns, so callers cannot tell whether an
            // e-mail was produced.
            if (CanSend(notiType))
                _coreGenerator.Process<TTemplate>(input);
        }

        private bool CanSend(NotificationType? notificationType = null) {
            // With no notification type the e-mail is always sent.
            return notificationType == null || _notificationSettingsService.CanSendThisNotification(notificationType.Value);
        }
    }
}
