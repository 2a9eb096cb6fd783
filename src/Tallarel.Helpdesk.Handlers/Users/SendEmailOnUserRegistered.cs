/*
 * Sends an activation email on UserRegistered, but only when the settings' activation mode is
 * AdminAproval. In every other mode the handler does nothing. Settings are read once and used for
 * three things: the mode check, building the template, and the helpdesk name. The activation link
 * is built from the event's activation token, using a URL generator made from the email
 * configuration.
 */
using Tallarel.Helpdesk.DomainCore.Email;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Email;
using Tallarel.Helpdesk.Users;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.Users.DomainEvents;
using Tallarel.Helpdesk.Email.Templates;
using Tallarel.Helpdesk.Settings;
using Tallarel.Helpdesk.UnitOfWork;
using Tallarel.Helpdesk.Email.Url;
using Tallarel.Helpdesk.Email.Configuration;

namespace Tallarel.Helpdesk.Handlers.Users
{
    public class SendEmailOnUserRegistered : IHandle<UserRegistered>
    {
        private readonly IUserService _userService;
        private readonly ISettingsService _settingsService;
        private readonly IEmailSender _sender;
        private readonly IResourceAccessor _resourceAccessor;
        /// <summary>
        /// Created in the constructor from the injected configuration and used only to build
        /// activation links.
        /// </summary>
        private readonly UrlGenerator _urlGenerator;
        private readonly IUnitOfWork _unitOfWork;

        public SendEmailOnUserRegistered(
            IUserService userService,
            ISettingsService settingsService,
            IEmailSender sender,
            IResourceAccessor resourceAccessor,
            IEmailConfiguration config,
            IUnitOfWork unitOfWork)
        {
            _userService = userService;
            _settingsService = settingsService;
            _sender = sender;
            _resourceAccessor = resourceAccessor;
            _urlGenerator = new UrlGenerator(config);
            _unitOfWork = unitOfWork;
        }

        public void Handle(UserRegistered domainEvent)
        {
            var settings = _settingsService.Get();

            // For any other activation mode the user is not loaded, no mail is sent and nothing is
            // saved.
            if (settings.User.ActivationMode == Settings.ActivationMode.AdminAproval)
            {
                var user = _userService.Get(domainEvent.UserId);

                SendActivationEmail(user, settings, domainEvent.ActivationToken);
            }
        }

        private void SendActivationEmail(User user, NVisionSettings settings, string activationToken)
        {
            // Built per call from the settings already read in Handle, so the template and the
            // HelpdeskName value come from the same settings snapshot.
            var template = new UserActivationTemplate(_resourceAccessor, settings);

            var message = template.Produce(new UserActivationTemplate.TemplateData
            {
                ActivationUrl = _urlGenerator.GetActivationUrl(activationToken),
                FullName = user.FullName,
                Addressee = new System.Net.Mail.MailAddress(user.Email, user.FullName),
                HelpdeskName = settings.Appearance.HelpdeskName
            });

           _sender.Send(message);

           // Reached only in the AdminAproval branch, after Send returns.
           _unitOfWork.SaveChanges();
        }
    }
}
