/*
 * Turns an automation's send-email action into outgoing mail. Handle reads the current settings,
 * builds a notification generator from them and the resource accessor, sends every message it
 * produces in one call, and then saves the unit of work.
 */
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.DomainCore.Email;
using Tallarel.Helpdesk.Automations.DomainEvents;
using Tallarel.Helpdesk.Email;
using Tallarel.Helpdesk.Email.Templates;
using Tallarel.Helpdesk.Settings;
using Tallarel.Helpdesk.UnitOfWork;

namespace Tallarel.Helpdesk.Handlers.Automations
{
    public class SendEmailOnAutomationAction : IHandle<AutomationActionSendEmail>
    {
        private readonly IEmailSender _emailSender;
        private readonly ISettingsService _settingsService;
        private readonly IResourceAccessor _resourceAccessor;
        private readonly IUnitOfWork _unitOfWork;

        public SendEmailOnAutomationAction(
            IEmailSender emailSender,
            ISettingsService settingsService,
            IResourceAccessor resourceAccessor,
            IUnitOfWork unitOfWork)
        {
            _emailSender = emailSender;
            _settingsService = settingsService;
            _resourceAccessor = resourceAccessor;
            _unitOfWork = unitOfWork;
        }

        public void Handle(AutomationActionSendEmail handle)
        {
            // The generator is created on each call, not held in a field, so every event is
            // rendered with settings read at that moment.
            var automationActionNotificationGenerator = new AutomationActionNotificationGenerator(_resourceAccessor, _settingsService.Get());
            var notifications = automationActionNotificationGenerator.GenerateMessages(handle);
            _emailSender.Send(notifications);

            // Runs only after Send returns, so if sending throws, nothing from this handler is
            // saved.
            _unitOfWork.SaveChanges();
        }
    }
}
