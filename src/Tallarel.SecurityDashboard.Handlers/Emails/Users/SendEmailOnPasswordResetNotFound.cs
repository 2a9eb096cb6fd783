/*
 * Emails a notice, not a reset link, when a password reset is asked for an address that matches no
 * user. Handle reads the administrator address from the local user repository and copies the
 * requested address, client IP and operating system from the event into template data. It passes
 * that data to the email generator for the "no such user" template and then commits the unit of
 * work, so the email step always runs before the save.
 */
using Tallarel.Core.App;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.Users;
using Tallarel.SecurityDashboard.Domain.Interface.Users;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Core.Domain.Interface.Utils.Email;
using Tallarel.SecurityDashboard.Email.Templates.Users;
using Tallarel.SecurityDashboard.Email.Templates.Users.Base;
using Tallarel.SecurityDashboard.Email.Url;

using Tallarel.SecurityDashboard.Users.DomainEvents;


namespace Tallarel.SecurityDashboard.Handlers.Emails.Users
{
    public class SendEmailOnPasswordResetNotFound : IHandle<PasswordResetUserNotFound>
    {
        private readonly ICoreModuleConfig _config;
        private readonly IEmailGenerator<ResetPasswordNoExistTemplateData> _emailGenerator;
        private readonly UrlGenerator _generator;
        private readonly ILocalUserRepository _localUserRepository;
        private readonly IUnitOfWork _unitOfWork;

        public SendEmailOnPasswordResetNotFound(IUnitOfWork unitOfWork, UrlGenerator generator, ILocalUserRepository localUserRepository, IEmailGenerator<ResetPasswordNoExistTemplateData> emailGenerator, ICoreModuleConfig config)
        {
            _unitOfWork = unitOfWork;
            _generator = generator;
            _emailGenerator = emailGenerator;
            _config = config;
            _localUserRepository = localUserRepository;
        }

        public void Handle(PasswordResetUserNotFound domainEvent)
        {
            // The administrator address may be missing, so the template data below turns it into a
            // link only when it is there.
            var adminEmail = _localUserRepository.GetAdministratorEmail();

            // A null or empty administrator address becomes an empty string rather than a bare
            // "mailto:" prefix with nothing after it.
            var data = new ResetPasswordNoExistTemplateData
            {
                EmailAddress = domainEvent.Email,
                AdministratorEmail = !string.IsNullOrEmpty(adminEmail) ? "mailto:" + adminEmail : string.Empty,
                ClientIp = domainEvent.IpAddress,
                OperatingSystem = domainEvent.OperatingSystem,
                SystemName = "nVision AdminCenter"
            };

            _emailGenerator.Process<ResetPasswordNoExistTemplate>(data);

            // Commits only after the email generator has run, so anything this handler left
            // pending is saved once, at the end of the call.
            _unitOfWork.SaveChanges();
        }
    }
}
