/*
 * Sends a password reset email to a user who asked for one. Handle loads the user by the id in the
 * event and builds the template data from that user. The data includes the administrator email, a
 * link for setting a new password built from the event's token, the requester's IP address and
 * operating system, and the system name. Once the email generator has processed the data,
 * SaveChanges commits the result.
 */
using Tallarel.BusinessView.App;
using Tallarel.BusinessView.Email.Templates.Users;
using Tallarel.BusinessView.Email.Url;
using Tallarel.BusinessView.Domain.Interface.Users;
using Tallarel.BusinessView.Users;
using Tallarel.BusinessView.Users.DomainEvents;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Core.Domain.Interface.Users;
using Tallarel.Core.Domain.Interface.Utils.Email;

namespace Tallarel.BusinessView.Handlers.Emails.Users
{
	public class SendEmailOnPasswordResetRequested : IHandle<PasswordResetRequested>
    {
        private readonly IBVModuleConfig _emailConfiguration;
        private readonly IEmailGenerator<ResetPasswordTemplateData> _emailGenerator;
        private readonly UrlGenerator _generator;
        private readonly IUnitOfWork _unitOfWork;
        private readonly IUserService _userService;
        private ILocalUserRepository _localUserRepository;

        public SendEmailOnPasswordResetRequested(IUserService userService, IUnitOfWork unitOfWork, IEmailGenerator<ResetPasswordTemplateData> emailGenerator,
            UrlGenerator generator, ILocalUserRepository localUserRepository, IBVModuleConfig config)
        {
            _userService = userService;
            _unitOfWork = unitOfWork;
            _emailGenerator = emailGenerator;
            _emailConfiguration = config;
            _generator = generator;
            _localUserRepository = localUserRepository;
        }

        public void Handle(PasswordResetRequested domainEvent)
        {
            // The user comes from the user service, unlike the not-found handler, which works only
            // with the email address in its event.
            var user = _userService.Get(domainEvent.UserId);
            // Unlike the not-found handler, this one passes the administrator email on unchanged,
            // without a mailto prefix and without handling empty values.
            var policies = new ResetPasswordTemplateData
            {
                User = user,
                AdministratorEmail = _localUserRepository.GetAdministratorEmail(),
                PasswordResetUrl = _generator.SetNewPasswordUrl(domainEvent.Token),
                ClientIp = domainEvent.IpAddress,
                OperatingSystem = domainEvent.OperatingSystem,
                SystemName = _emailConfiguration.SystemName
            };

            // The email is generated first, and then SaveChanges persists it.
            _emailGenerator.Process<ResetPasswordTemplate>(policies);
            _unitOfWork.SaveChanges();
        }
    }
}
