/*
 * Emails a user a link for setting a new password when a PasswordResetRequested event is handled.
 * Handle looks up the user by the event's UserId. SetResetPasswordEmail then builds the link from
 * the event's token, fills a ResetPasswordTemplate with the user, the link and the helpdesk name,
 * and sends the produced email. The unit of work is saved only after the email has been sent.
 */
using Tallarel.Helpdesk.DomainCore.Email;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.Email;
using Tallarel.Helpdesk.Email.Configuration;
using Tallarel.Helpdesk.Email.Templates;
using Tallarel.Helpdesk.Settings;
using Tallarel.Helpdesk.UnitOfWork;
using Tallarel.Helpdesk.Users;
using Tallarel.Helpdesk.Users.DomainEvents;

namespace Tallarel.Helpdesk.Handlers
{
    public class SendEmailOnPasswordResetRequested : IHandle<PasswordResetRequested>
    {
        private readonly IUserService _userService;
        private readonly IResourceAccessor _resourceAccesor;
        private readonly ISettingsService _settingsService;
        private readonly IEmailSender _emailSender;
        private readonly Email.Url.UrlGenerator _generator;
        private readonly IUnitOfWork _unitOfWork;

        public SendEmailOnPasswordResetRequested(IUserService userService, IResourceAccessor resourceAccessor,
                                                     ISettingsService settingsService, IEmailSender emailSender,
                                                     IEmailConfiguration config, IUnitOfWork unitOfWork)
        {
            _userService = userService;
            _resourceAccesor = resourceAccessor;
            _settingsService = settingsService;
            _emailSender = emailSender;
            // The URL generator is created here from the email configuration rather than injected;
            // it turns a reset token into the set-new-password link.
            _generator = new Email.Url.UrlGenerator(config);
            _unitOfWork = unitOfWork;
        }

        public void Handle(PasswordResetRequested domainEvent)
        {
            var user = _userService.Get(domainEvent.UserId);
            SetResetPasswordEmail(user, domainEvent.Token);
            _unitOfWork.SaveChanges();
        }

        private void SetResetPasswordEmail(User user, string resetPasswordToken)
        {
            var settings = _settingsService.Get();
            // Settings are read once, and that one object feeds both the template and the helpdesk
            // name, so the two cannot disagree.
            var template = new ResetPasswordTemplate(_resourceAccesor, settings);
            var url = _generator.SetNewPasswordUrl(resetPasswordToken);

            var email = template.Produce(new ResetPasswordTemplate.TemplateData
            {
                User = user, 
                SetNewPasswordUrl = url,
                HelpdeskName = settings.Appearance.HelpdeskName
            });
            _emailSender.Send(email);
        }
    }
}
