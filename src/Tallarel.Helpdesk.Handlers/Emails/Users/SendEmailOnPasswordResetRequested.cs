/*
 * Handles PasswordResetRequested in four steps: it clears the settings service cache, loads the
 * user named by the event's UserId, and builds a set-new-password URL from the event's token. It
 * then passes the user and URL to the email generator for ResetPasswordTemplate before committing
 * the unit of work. The URL generator is not injected; it is built in the constructor from the
 * module config.
 */
using Tallarel.Core.App;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Core.Domain.Interface.Settings;
using Tallarel.Helpdesk.Email.Templates.Users;
using Tallarel.Helpdesk.Email.Url;
using Tallarel.Helpdesk.Users;
using Tallarel.Helpdesk.Users.DomainEvents;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;

namespace Tallarel.Helpdesk.Handlers.Emails.Users
{
    public class SendEmailOnPasswordResetRequested : IHandle<PasswordResetRequested>
    {
        private readonly IHDEmailGenerator<ResetPasswordTemplateData> _emailGenerator;

        private readonly UrlGenerator _generator;

        private readonly IUnitOfWork _unitOfWork;

        private readonly IUserService _userService;

        private readonly INVisionSettingsService _nvisionSettingsService;

        public SendEmailOnPasswordResetRequested(IUserService userService, ICoreModuleConfig config,
            IHDEmailGenerator<ResetPasswordTemplateData> emailGenerator, IUnitOfWork unitOfWork,
            INVisionSettingsService nvisionSettingsService)
        {
            _userService = userService;
            _emailGenerator = emailGenerator;
            // The module config is read only here, so URLs from this instance follow the config
            // given at construction.
            _generator = new UrlGenerator(config);
            _unitOfWork = unitOfWork;
            _nvisionSettingsService = nvisionSettingsService;
        }

        public void Handle(PasswordResetRequested domainEvent)
        {
            // Runs on every event, before the user lookup, URL building and email generation.
            _nvisionSettingsService.ClearCache();
            var user = _userService.Get(domainEvent.UserId);

            var emailData = new ResetPasswordTemplateData
            {
                User = user,
                SetNewPasswordUrl = _generator.SetNewPasswordUrl(domainEvent.Token)
            };

            _emailGenerator.Process<ResetPasswordTemplate>(emailData);
            // Commits only after Process returns; an exception from the generator skips it.
            _unitOfWork.SaveChanges();
        }
    }
}
